using System;
using System.Windows.Input;

namespace zenmevik.Common
{
    /// <summary>
    /// ICommand whose CanExecute and Execute hand on to DoCanExcute and DoExcute.
    /// </summary>
    public class RelayCommandBase : ICommand
    {
        public Func<object, bool> DoCanExcute { get; set; }

        public Action<object> DoExcute { get; set; }

        // Nothing here changes what DoCanExcute answers, so the event is never raised.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return DoCanExcute == null || DoCanExcute(parameter);
        }

        public void Execute(object parameter)
        {
            DoExcute?.Invoke(parameter);
        }
    }
}

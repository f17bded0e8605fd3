using System;
using System.Windows.Input;

namespace zenmevik.Common
{
    /// <summary>
    /// ICommand whose CanExecute and Execute hand on to DoCanExecute and DoExecute.
    /// </summary>
    public class RelayCommandBase : ICommand
    {
        public Func<object, bool> DoCanExecute { get; set; }

        public Action<object> DoExecute { get; set; }

        // Nothing here changes what DoCanExecute answers, so the event is never raised.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return DoCanExecute == null || DoCanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            DoExecute?.Invoke(parameter);
        }
    }
}

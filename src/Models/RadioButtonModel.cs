using System.ComponentModel;

namespace zenmevik.Models
{
    /// <summary>
    /// An option chip on the customize page. type is the text shown and compared; isChecked
    /// tells the view when code changes it.
    /// </summary>
    public class RadioButtonModel : INotifyPropertyChanged
    {
        private bool _isChecked;

        public string id { get; set; }
        public string type { get; set; }

        public bool isChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(isChecked)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public RadioButtonModel(string id, string type, bool isChecked)
        {
            this.id = id;
            this.type = type;
            this._isChecked = isChecked;
        }
    }
}

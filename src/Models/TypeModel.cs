using System.ComponentModel;

namespace zenmevik.Models
{
    /// <summary>
    /// A rewrite kind (润色/改写/创意). Id goes to APP.ChangeType; isChecked tells the view when
    /// code changes it.
    /// </summary>
    public class TypeModel : INotifyPropertyChanged
    {
        private bool _isChecked;

        public int Id { get; set; }
        public string name { get; set; }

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

        public TypeModel(int Id, string name, bool isChecked)
        {
            this.Id = Id;
            this.name = name;
            this._isChecked = isChecked;
        }
    }
}

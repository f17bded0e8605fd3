using System.ComponentModel;

namespace zenmevik.ViewModels
{
    /// <summary>
    /// One chat line. role "1" is the user, "0" the assistant. Content tells the view when it
    /// changes (the answer is typed out into it). The list round-trips through JSON in the
    /// "aiDialoageRecord" setting; Newtonsoft builds it back through the one constructor.
    /// </summary>
    public class ChatMessage : INotifyPropertyChanged
    {
        private string _content;

        public string avatar { get; set; }
        public string background { get; set; }
        public string role { get; set; }

        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Content)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ChatMessage(string avatar, string background, string content, string role)
        {
            this.avatar = avatar;
            this.background = background;
            this._content = content;
            this.role = role;
        }
    }
}

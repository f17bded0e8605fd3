namespace zenmevik.Models
{
    /// <summary>
    /// An office document template. Same fields as CreationContentModel, but promptId is the
    /// fifth constructor argument here.
    /// </summary>
    public class DocumentsModel
    {
        public string type { get; set; }
        public string title { get; set; }
        public string image { get; set; }
        public string content { get; set; }
        public string promptId { get; set; }
        public string url { get; set; }
        public bool IsChecked { get; set; }

        public DocumentsModel(string type, string title, string image, string content, string promptId, string url, bool isChecked)
        {
            this.type = type;
            this.title = title;
            this.image = image;
            this.content = content;
            this.promptId = promptId;
            this.url = url;
            this.IsChecked = isChecked;
        }
    }
}

namespace zenmevik.Models
{
    /// <summary>
    /// A writing template card. The whole catalogue round-trips through JSON in the
    /// "templateDatas" setting; Newtonsoft builds it back through the one constructor, whose
    /// parameter names match the properties.
    /// </summary>
    public class CreationContentModel
    {
        public string type { get; set; }
        public string promptId { get; set; }
        public string title { get; set; }
        public string image { get; set; }
        public string content { get; set; }
        public string url { get; set; }
        public bool IsChecked { get; set; }

        public CreationContentModel(string type, string promptId, string title, string image, string content, string url, bool isChecked)
        {
            this.type = type;
            this.promptId = promptId;
            this.title = title;
            this.image = image;
            this.content = content;
            this.url = url;
            this.IsChecked = isChecked;
        }
    }
}

namespace zenmevik.Models
{
    /// <summary>
    /// A painting style: type is the style code sent to the server, title the text shown.
    /// </summary>
    public class PaintingModel
    {
        public int index { get; set; }
        public bool isChecked { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public string image { get; set; }

        public PaintingModel(int index, bool isChecked, string type, string title, string image)
        {
            this.index = index;
            this.isChecked = isChecked;
            this.type = type;
            this.title = title;
            this.image = image;
        }
    }
}

namespace zenmevik.Models
{
    /// <summary>
    /// A tab or choice chip. title is the text shown (and, for a painting size, the size sent);
    /// type and icon mean different things per list (category id, article id, image path).
    /// </summary>
    public class CreationTypeModel
    {
        public int index { get; set; }
        public bool isChecked { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public string icon { get; set; }

        public CreationTypeModel(int index, bool isChecked, string type, string title, string icon)
        {
            this.index = index;
            this.isChecked = isChecked;
            this.type = type;
            this.title = title;
            this.icon = icon;
        }
    }
}

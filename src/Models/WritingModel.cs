namespace zenmevik.Models
{
    /// <summary>
    /// A saved work, stored by SqliteHelperUtil. id is the row key the query fills in. type: 0
    /// template, 1 rewrite, 2 document. conditions holds the '|'-joined inputs.
    /// </summary>
    public class WritingModel
    {
        public long id { get; set; }
        public string text { get; set; } = "";
        public string conditions { get; set; } = "";
        public string question { get; set; } = "";
        public int type { get; set; }
        public string createTime { get; set; } = "";
        public string promptId { get; set; } = "";
    }
}

/*
 * Holds one article type. The constructor only copies its arguments into the properties, and
 * nothing is checked or parsed.
 */
using Newtonsoft.Json.Linq;

namespace zenmevik.Models
{
    /// <summary>
    /// An article type from the server's "wirteSetting" dictionary; list holds its templates.
    /// </summary>
    public class OriginalModel
    {
        public int index { get; set; }
        public string name { get; set; }
        public string id { get; set; }
        public string content { get; set; }
        /// <summary>
        /// The array reference is stored as passed, not cloned, so changes made through either
        /// reference show in both.
        /// </summary>
        public JToken[] list { get; set; }
        public bool isChecked { get; set; }

        public OriginalModel(int index, string name, string id, string content, JToken[] list, bool isChecked)
        {
            this.index = index;
            this.name = name;
            this.id = id;
            this.content = content;
            this.list = list;
            this.isChecked = isChecked;
        }
    }
}

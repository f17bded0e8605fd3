namespace zenmevik.Models
{
    /// <summary>
    /// A selected writing requirement (an item of APP.OriSetArray).
    /// </summary>
    public class OriModel
    {
        public int index { get; set; }
        public string content { get; set; }

        public OriModel(int index, string content)
        {
            this.index = index;
            this.content = content;
        }
    }
}

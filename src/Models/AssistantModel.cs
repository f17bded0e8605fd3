namespace zenmevik.Models
{
    /// <summary>
    /// An assistant card: title names the chat page, firstAsk is the opening question.
    /// </summary>
    public class AssistantModel
    {
        public string title { get; set; }
        public string firstAsk { get; set; }
    }
}

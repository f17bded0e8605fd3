namespace zenmevik.ViewModels
{
    /// <summary>
    /// DataContext of the Assistant page. No menu reaches that page and its list binds nothing,
    /// so it has no members.
    /// </summary>
    class AssistantVewModel
    {
    }
}

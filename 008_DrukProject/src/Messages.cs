namespace DrukProject
{
    /// <summary>
    /// Messages shown by the form classes.
    /// </summary>
    internal static class Messages
    {
        internal const string InternalError = "Wystąpił błąd wewnętrzny programu.";
    }
}

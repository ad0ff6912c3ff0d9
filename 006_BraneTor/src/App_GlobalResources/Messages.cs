namespace BraneTor.App_GlobalResources
{
    /// <summary>
    /// The global resource texts WsHelper reads (their resource class is not in the sources; texts after their names).
    /// </summary>
    internal static class Messages
    {
        internal static string Error { get { return "Błąd"; } }
    }
}

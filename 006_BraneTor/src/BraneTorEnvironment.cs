namespace BraneTor
{
    /// <summary>
    /// The program's environment: its language service reads texts by id from a resource that is not in the
    /// sources, so each id gives the placeholder "#" + id.
    /// </summary>
    internal static class BraneTorEnvironment
    {
        internal static JezykService JezykService { get; } = new JezykService();
    }

    internal class JezykService
    {
        internal string GetString(string id)
        {
            return "#" + id;
        }
    }
}

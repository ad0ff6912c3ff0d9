namespace StatusCodeProvider
{
    /// <summary>
    /// Scrambled string getters of the licence code. Nothing is decoded here: each returns a
    /// placeholder made from its id, so distinct ids stay distinct (registry value names).
    /// </summary>
    internal static class ResourceLookup
    {
        internal static string GetString(int id)
        {
            return "#" + id;
        }

        internal static string zkWrJvPBIG(int id)
        {
            return "#" + id;
        }
    }
}

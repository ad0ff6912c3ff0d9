namespace DostawcaDrukowProject.Update
{
    public static partial class Texts
    {
        /// <summary>
        /// The hidden text table of the update texts is not here: each id reads as a placeholder "#" + id.
        /// </summary>
        internal static string Get(int id)
        {
            return "#" + id;
        }
    }
}

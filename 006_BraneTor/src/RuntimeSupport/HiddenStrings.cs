namespace Foy16sUTQ0IfJK7JEug
{
    /// <summary>
    /// The hidden-string getter the files call; it decodes nothing and gives a placeholder made from the id.
    /// </summary>
    internal static class cPs3oiULo1woflmGR7p
    {
        internal static string hAK8gy5oSi(int id)
        {
            return "#" + id;
        }
    }
}

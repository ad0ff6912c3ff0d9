// The assembly's hidden-string getter; its texts are not decoded: each call gives "#" + id.
namespace I347iuanIROyxfqhW6
{
    internal static class ResourceStrings
    {
        internal static string AKfcYH91Vg(int id)
        {
            return "#" + id;
        }
    }
}

// The assembly's hidden-string getter; its texts are not decoded: each call gives "#" + id.
namespace ResourceAccess
{
    internal static class ResourceBootstrap
    {
        internal static string DecryptString(int id)
        {
            return "#" + id;
        }
    }
}

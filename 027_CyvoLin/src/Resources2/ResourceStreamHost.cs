// Scrambled string getter of the obfuscator, missing from the first commit: decodes nothing, returns a placeholder.
namespace Resources2
{
    internal static class ResourceStreamHost
    {
        internal static string iSAXxhjqf(int id)
        {
            return "#" + id;
        }
    }
}

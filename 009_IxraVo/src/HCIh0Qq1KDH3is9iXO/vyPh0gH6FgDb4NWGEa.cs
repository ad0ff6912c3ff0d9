// Scrambled string getter of the obfuscator, missing from the first commit: decodes nothing, returns a placeholder.
namespace HCIh0Qq1KDH3is9iXO
{
    internal static class vyPh0gH6FgDb4NWGEa
    {
        internal static string pdnSL4pt58(int id)
        {
            return "#" + id;
        }
    }
}

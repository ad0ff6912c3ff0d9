// Scrambled string table of the obfuscator, missing from the first commit: decodes nothing, returns a placeholder.
namespace Nordazo.InternetConnection.Texts
{
    /// <summary>
    /// Kept out of a global Resources namespace, which would hide the parts' own Properties.Resources classes.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int id)
        {
            return "#" + id;
        }
    }
}

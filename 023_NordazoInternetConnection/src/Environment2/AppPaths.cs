// Scrambled path getter of the obfuscator, missing from the first commit: decodes nothing, gives a placeholder folder named after it.
using System.IO;

namespace Environment2
{
    internal static class AppPaths
    {
        /// <summary>
        /// The download folder: a placeholder made from the getter's name, under the temporary folder.
        /// </summary>
        internal static string uGqSIC5aF()
        {
            return Path.Combine(Path.GetTempPath(), "#" + nameof(uGqSIC5aF));
        }
    }
}

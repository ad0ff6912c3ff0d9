using System.IO;
using System.Linq;

namespace ClassExtensionProject
{
    /// <summary>
    /// Folder measures the settings window uses.
    /// </summary>
    public static class DirectoryPlus
    {
        /// <summary>
        /// The size in bytes of every file in the folder and its subfolders.
        /// </summary>
        public static long GetDirectoryHashOrSizeInBytes(string sciezka)
        {
            return new DirectoryInfo(sciezka).EnumerateFiles("*", SearchOption.AllDirectories).Sum(plik => plik.Length);
        }
    }
}

/*
 * Empties a folder in place: it deletes the top-level files, then each subfolder with everything
 * in it, and keeps the folder itself.
 */
using System.IO;

namespace CheckingVatStatus.FlatFileVerification.Extensions
{
    public static class DirectoryClearExtension
    {
        public static void Clear(this DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Delete();
            }

            // GetDirectories lists only direct children, so each subfolder needs the recursive
            // delete to remove its contents.
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                subDirectory.Delete(true);
            }
        }
    }
}

/*
 * Two static file helpers: one tells whether a file can be opened for reading right now, the other
 * opens a file dialog in the user's documents folder with the program's certificate extension
 * settings, returning a Status and the chosen path.
 */
using StatusOperacji;
using System;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;

namespace BraneTor.Helpers
{
    public abstract class FileHelper
    {
        /// <summary>
        /// Another program holds the file so that it cannot be read.
        /// </summary>
        public static bool IsFileLocked(string pathToFile)
        {
            try
            {
                // Sharing ReadWrite lets the open succeed even while another program has the file
                // open.
                using (new System.IO.FileStream(pathToFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    return false;
            }
            catch (System.IO.IOException)
            {
                // Any IOException, including a missing file, yields true; other exception types
                // propagate.
                return true;
            }
        }

        public static Status OpenFileDialogForCertificate(out string pathToFile)
        {
            string mySpecialFolder;
            mySpecialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            string defaultExt;
            string filter;

            defaultExt = UstawieniaProgram.SslCertificateExtension;
            filter = UstawieniaProgram.SslCertificateExtensionDescription;

            pathToFile = string.Empty;

            return DrukProgramMechanizmy.OpenFileDialog(defaultExt, filter, out pathToFile, mySpecialFolder);
        }
    }
}

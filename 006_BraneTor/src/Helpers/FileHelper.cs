using StatusOperacji;
using System;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;

namespace BraneTor.Helpers
{
    public abstract class FileHelper
    {
        public static Status OpenFileDialogForCertificate(out string pathToFile)
        {
            string mySpecialFolder;
            // Environment.SpecialFolder.Personal is the user's documents folder, so the dialog
            // opens there.
            mySpecialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            string defaultExt;
            string filter;

            defaultExt = UstawieniaProgram.SslCertificateExtension;
            filter = UstawieniaProgram.SslCertificateExtensionDescription;

            // An out parameter must be assigned before return, so an empty path is set here.
            pathToFile = string.Empty;

            return DrukProgramMechanizmy.OpenFileDialog(defaultExt, filter, out pathToFile, mySpecialFolder);
        }
    }
}

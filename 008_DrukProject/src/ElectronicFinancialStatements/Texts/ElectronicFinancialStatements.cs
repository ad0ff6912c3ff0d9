/*
 * Gathers user-facing Polish messages for electronic financial statements as static members. The
 * class is abstract and has no instance members, so it only serves as a holder and is never
 * instantiated.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using Microsoft.Win32;
using ClassExtensionProject;
using ExceptionExtensionProject;
namespace DrukProject.ElectronicFinancialStatements.Texts
{
    public abstract class ElectronicFinancialStatements
    {
        #region Wspólne

		public static string KasApiFileSizeIsToBig(int fileSizeInMB)
        {
            // The size is inserted as a whole number of megabytes, so passing 12 gives a message
            // ending in 12 MB.
            return string.Format("Rozmiar plik XML jest większy niż akceptowany przez KasApi: {0} MB", fileSizeInMB);
        }

        public static string PathNotSupplied
        {
            get
            {
                return "Nie podano ścieżki pliku";
            }
        }

        public static string XmlFileHasBeenRemoved
        {
            get
            {
                return "Usunięto plik XML ze sprawozdaniem";
            }
        }

        public static string EmptyXmlContentToSave
        {
            get
            {
                return "Nie istnieją wygenerowana treść pliku XML ze sprawozdaniem finansowym do zapisania!";
            }
        }

        public static string FinancialStatemetntRelatedFileDoesntExists
        {
            get
            {
                return "Plik sprawozdania finansowego nie istnieje";
            }
        }

        public static string AdditionalDocumentFileNameAlreadyExists(string fileName)
        {
            // In the verbatim literal, the doubled quote yields one quote character, so fileName
            // a.pdf appears wrapped in quotes in the text. A null fileName leaves the quotes empty
            // because concatenating null adds nothing.
            return @"Plik o nazwie """ + fileName + "\" już istnieje. Wybierz inny plik.";
        }

        public static string AdditionalDocumentFileNameIsForbidden(string fileName)
        {
            // Builds the message the same way as the previous method, quoting the rejected name
            // before the advice to rename the file or add another attachment.
            return @"Nazwa pliku """ + fileName + "\" jest zabroniona przez KasApi. Zmień nazwę pliku lub dodaj inny załącznik.";
        }

        #endregion
    }
}

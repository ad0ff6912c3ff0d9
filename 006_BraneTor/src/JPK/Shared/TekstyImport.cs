/*
 * Supplies fixed Polish-language message texts for the outcomes of a document import, each as a
 * read-only static property. Most are composite format templates with numbered placeholders for a
 * caller to fill, for example with string.Format, which throws a FormatException if fewer
 * arguments are given than the highest index needs.
 */
namespace BraneTor.JPK.Shared
{
    public static class TekstyImport
    {
        #region eImport Messages Texts

        public static string Ok
        {
            get { return "Ok"; }
        }

        /// <summary>
        /// The \r\n breaks the message onto a second line before the cause, and {0} takes one
        /// argument.
        /// </summary>
        public static string UnpackFailed
        {
            get
            {
                return "Import dokumentu nieudany.\r\nNie udało się wypakować pliku, za mało miejsca na dysku:" +
                       " {0}";
            }
        }

        public static string WalidationFailed
        {
            get { return "Import dokumentu nieudany. Plik nie poprawny: {0}"; }
        }

        /// <summary>
        /// This needs two arguments: by its wording, {0} is the type of the document being imported
        /// and {1} is the type already in the system.
        /// </summary>
        public static string WrongDocumentType
        {
            get
            {
                return "Nie można zaimportować dokumentu, wybrany dokument jest niezgodny z dokumentem" +
                       " w systemie: Do importu host {0}, w systemie {1}.";
            }
        }

        public static string WrongFileFormat
        {
            get { return "Import dokumentu nieudany. Nieobsługiwany format pliku - dostępne formaty: {0}"; }
        }

        public static string WrongDocumentVersion
        {
            get
            {
                return "Nie można zaimportować dokumentu, wybrany dokument ma nieobsługiwaną" +
                       " wersję struktury dokumentu: {0}.";
            }
        }

        /// <summary>
        /// This text has no placeholder, so formatting it with arguments leaves it unchanged.
        /// </summary>
        public static string WrongAppVersion
        {
            get
            {
                return "Nie można zaimportować nowszego dokumentu,\r\nZaktualizuj BraneTor do" +
                       " nowej wersji.";
            }
        }

        public static string DocumentNeedsToBeUpdated
        {
            get { return "Dokument w starej wersji, wymagana aktualizacja - zapraszamy do kontaktu"; }
        }

        public static string ErrorCheckingUpdated
        {
            get { return "Import dokumentu nieudany, nie udało się odnaleźć aktualizatora."; }
        }

        /// <summary>
        /// This needs three arguments, and by its wording {2} is the XML file name.
        /// </summary>
        public static string DocumentAlreadyExist
        {
            get
            {
                return "Import dokumentu przerwany, w systemie istnieje dokument o podanej dacie:" +
                       "\r\n{0} - {1} Nazwa pliku xml to: {2}.";
            }
        }

        /// <summary>
        /// Two arguments are needed, and {0} appears in parentheses at the start of the second
        /// line.
        /// </summary>
        public static string DocumentImported
        {
            get { return "Import dokumentu powiódł się.\r\n({0}) {1}"; }
        }

        /// <summary>
        /// The single argument is the failure reason, and the template supplies the closing period.
        /// </summary>
        public static string ErrorImport
        {
            get { return "Import dokumentu nieudany.\r\nPrzyczyna: {0}."; }
        }

        #endregion
    }
}

/*
 * Supplies the fixed Polish user-interface texts for the declaration conversion window. These
 * cover the title, the progress message, the error messages for each stage of reading the local
 * XML file and of fetching or downloading the declaration from the online declaration system, and
 * the prompts shown to the user. Every text is a static read-only property, and one is composed
 * from two messages held in ExitCodesMessagesTexts.
 */
namespace PelraVia.FinancialStatement.Texts
{
    /// <summary>
    /// Abstract and with only static members, so it cannot be instantiated directly; callers read
    /// each text through the type name.
    /// </summary>
    public abstract class ConvertXmlIntoNordazoTexts
    {
        public static string ConversionWindowTitle
        {
            get { return "Konwerter deklaracji Elektronicznej - NORDAZO"; }
        }

        public static string ConversionProcessIsRunning
        {
            get { return "Wykonywanie konwersji deklaracji. Proszę czekać..."; }
        }

        public static string GettingInfoAboutFinancialStatementFromXmlFile
        {
            get { return "Pobieranie informacji o deklaracji z pliku XML"; }
        }

        public static string ErrorWhileGettingFinancialStatementInfoFromXmlFile
        {
            get { return "Wystąpił błąd podczas pobierania informacji o deklaracji z pliku XML"; }
        }

        public static string GettingInfoAboutFinancialStatementFile
        {
            get { return "Pobieranie informacji o deklaracji ze strony Systemu Elektronicznych Deklaracji"; }
        }

        public static string ErrorWhileGettingFinancialStatementFileInformation
        {
            get { return "Wystąpił błąd podczas pobierania informacji o deklaracji ze strony Systemu Elektronicznych Deklaracji"; }
        }

        public static string DownloadingFinancialStatementFile
        {
            get { return "Pobieranie najnowszej wersji deklaracji ze strony Systemu Elektronicznych Deklaracji"; }
        }

        public static string ErrorWhileDownloadingFinancialStatementFile
        {
            get { return "Wystąpił błąd podczas pobrania pliku deklaracji ze strony Systemu Elektronicznych Deklaracji"; }
        }

        /// <summary>
        /// Unlike the failure texts above, this one reports a reply that arrived but carried no
        /// information.
        /// </summary>
        public static string EmptyGetFinancialStatementFileInformationResponse
        {
            get { return "Brak informacji w odpowiedzi otrzymanej z portalu Systemu Elektronicznych Deklaracji podczas pobierania informacji o deklaracji "; }
        }

        public static string EmptyInputParameterForGettingFinancialStatementFileInfoMethod
        {
            get { return "Brak parametrów wywołania metody do odczytu informacji o deklaracji"; }
        }

        public static string CannotLockFileStreamOfDownloadedFinancialStatementFile
        {
            get { return "Nie udało się zabezpieczyć dostępu do pobranego pliku deklaracji. Sprawdź czy nie jest on używany przez inne programy lub czy nie jest chroniony przed edycją"; }
        }

        /// <summary>
        /// Reports a downloaded file in the old JPK format; the next property covers the opposite
        /// case, a document version newer than this converter supports.
        /// </summary>
        public static string DownloadedFinancialStatementFileIsInOldFormat
        {
            get { return "Pobrany plik z deklaracją jest w starym formacie (JPK) i nie może być przetworzony"; }
        }

        public static string DownloadedFinancialStatementFileNeedsApplicationInHigherVersion
        {
            get { return "Pobrany plik z deklaracją ma nowszą wersję dokumentu niż obsługiwana przez znaną aplikacji. Wymagane jest pobranie właściwej nowszej wersji konwertera deklaracji e-Deklaracje"; }
        }

        /// <summary>
        /// Worded as a yes/no question about saving pending changes before conversion starts, so it
        /// belongs in a question dialog.
        /// </summary>
        public static string QuestionAboutSavingChangesBeforeStartingConversion
        {
            get { return "W programie występują niezapisane zmiany. Zapisać je przed uruchomieniem konwersji?"; }
        }

        public static string UserHasCancelledSelectingFinancialStatementNordazoFile
        {
            get { return "Przerwano proces wyboru pliku deklaracji Nordazo do importu"; }
        }

        /// <summary>
        /// Built anew on every read by joining the accessibility text and the continuation question
        /// with two line breaks, which leaves one blank line between them in the displayed message.
        /// </summary>
        public static string QuestionWithInformationThatNotEveryDataCanBeImported
        {
            get { return string.Concat(ExitCodesMessagesTexts.AccessibilityDataTextForMessageCompose, System.Environment.NewLine, System.Environment.NewLine,
                ExitCodesMessagesTexts.QuestionAboutContinuationConversionAfterUserAgreedPkpSupplierDataCannotBeConvert); }
        }
    }
}

/*
 * Holds the fixed Polish-language texts shown while bank accounts of entities are checked. These
 * are an error message, a wait notice, the completion notice and the labels for the result counts.
 */
namespace CheckingVatStatus.FlatFileVerification.Messages
{
    public static class CheckingAccountsMessages
    {
        #region PodmiotyService

        //Errors
        public static string CheckingFailed { get { return "Podczas sprawdzania rachunków bankowych wystąpił błąd."; } }

        #region PodmiotyUtils
        public static string WaitDescription { get { return "Proszę czekać"; } }
        /// <summary>
        /// Built on every read by appending WaitDescription, so changing the wait text changes this
        /// message too.
        /// </summary>
        public static string CheckingDescritpion { get { return "Trwa sprawdzanie rachunków bankowych podmiotów. " + WaitDescription; } }
        #endregion

        public static string VerificationFinished { get { return "Zakończono weryfikację rachunków bankowych podmiotów."; } }
        public static string VerificationFinishedResults { get { return "Aby przejść do zestawienia statusów rachunków bankowych kliknij przycisk Dalej."; } }
        public static string NumberOfSubjectsThatAccountCantBeChecked { get { return "Liczba podmiotów z brakiem możliwości weryfikacji numeru rachunku bankowego (brak\u00A0NIP\u00A0lub\u00A0rachunku\u00A0bankowego):"; } }
        public static string NumberOfAllSubjects { get { return "Liczba podmiotów w bazie:"; } }
        public static string NumberOfSubjectsThatWasWerifiedPositive { get { return "Liczba podmiotów z rachunkiem przypisanym do podatnika:"; } }
        public static string NumberOfSubjectsThatWasWerifiedNegative { get { return "Liczba podmiotów z rachunkiem nieprzypisanym do podatnika:"; } }

        #endregion PodmiotyService
    }
}

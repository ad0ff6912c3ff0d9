/*
 * Carries everything the two single-subject reports need: identity, account, status text,
 * registration history and query info. It also formats the registration dates for display.
 * ReportWhiteListVatStatus and ReportWhiteListAccountSignedToSubject read these properties when
 * building their two-column tables.
 */
namespace PdfReportProject
{
    public class DataForGeneratingVatStatusReport
    {
        public DataForGeneratingVatStatusReport(IdentyficationData identyficationData, string accountNumber, string statusResult, RegistrationData registrationData, ReportInfo reportInfo)
        {
            IdentyficationData = identyficationData;
            AccountNumber = accountNumber;
            StatusResult = statusResult;
            RegistrationData = registrationData;
            ReportInfo = reportInfo;
        }

        public IdentyficationData IdentyficationData { get; }
        public string AccountNumber { get; }
        public string StatusResult { get; }
        public RegistrationData RegistrationData { get; }
        public ReportInfo ReportInfo { get; }

        /// <summary>
        /// Each of the four date getters returns null when RegistrationData is null or the
        /// particular date has no value. RowAddToRaport later shows that null as "-". Otherwise the
        /// date is rendered day.month.year with two-digit day and month: the ninth day of the first
        /// month comes out as "09.01." followed by the four-digit year. The dots are literal
        /// characters in the format string.
        /// </summary>
        public string GetRegistrationDateText()
        {
            if (RegistrationData == null || !RegistrationData.RegistrationDate.HasValue)
            {
                return null;
            }
            return RegistrationData.RegistrationDate.Value.ToString("dd.MM.yyyy");
        }

        public string GetRegistrationDenialDateText()
        {
            if (RegistrationData == null || !RegistrationData.RegistrationDenialDate.HasValue)
            {
                return null;
            }
            return RegistrationData.RegistrationDenialDate.Value.ToString("dd.MM.yyyy");
        }

        public string GetRegistrationRemovalDateText()
        {
            if (RegistrationData == null || !RegistrationData.RemovalDate.HasValue)
            {
                return null;
            }
            return RegistrationData.RemovalDate.Value.ToString("dd.MM.yyyy");
        }

        public string GetRegistrationRestorationDateText()
        {
            if (RegistrationData == null || !RegistrationData.RestorationDate.HasValue)
            {
                return null;
            }
            return RegistrationData.RestorationDate.Value.ToString("dd.MM.yyyy");
        }
    }
}

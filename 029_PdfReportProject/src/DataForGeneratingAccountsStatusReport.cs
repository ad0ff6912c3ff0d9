/*
 * Immutable row data for the bank-account status report: one instance becomes one table row in
 * ReportAccountsStatus.
 */
using System;

namespace PdfReportProject
{
    public class DataForGeneratingAccountsStatusReport
    {
        /// <summary>
        /// The status text is stored as StatusResult. A null AccountAssigned makes the status cell
        /// centred with default colour, true makes it green, false makes it red.
        /// </summary>
        public DataForGeneratingAccountsStatusReport(string name, string nip, string accountNumber, DateTime? queryDate, string statusResultDescription, bool? accountAssigned)
        {
            Name = name;
            Nip = nip;
            AccountNumber = accountNumber;
            QueryDate = queryDate;
            StatusResult = statusResultDescription;
            AccountAssigned = accountAssigned;
        }

        public string Name { get; }
        public string Nip { get; }
        public string AccountNumber { get; }
        public DateTime? QueryDate { get; }
        public string StatusResult { get; }
        public bool? AccountAssigned { get; }
    }
}

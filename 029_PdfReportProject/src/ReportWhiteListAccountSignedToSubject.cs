/*
 * Builds the portrait report on one subject's bank account: a title, then a two-column table of
 * eight label/value rows with service name, name, NIP, REGON, account, account status, report date
 * and query date. It reuses the base class for the header style, the table layout, the service
 * note and the footer.
 */
using Aspose.Pdf;
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class ReportWhiteListAccountSignedToSubject : ReportWhiteListBase, IReportWhiteList
    {
        public ReportWhiteListAccountSignedToSubject(DataForGeneratingVatStatusReport dataForGeneratingVatStatusReport) : base(dataForGeneratingVatStatusReport)
        {
        }

        /// <summary>
        /// Registration data is not required here, unlike the VAT report, because no registration
        /// rows are printed.
        /// </summary>
        public bool AllDataExist() => DataForGeneratingVatStatusReport != null && DataForGeneratingVatStatusReport.IdentyficationData != null && DataForGeneratingVatStatusReport.ReportInfo != null;

        public void AddHeader(Page page)
        {
            AddHeader(page, "RAPORT - STATUS RACHUNKU BANKOWEGO");
        }

        /// <summary>
        /// Row order is fixed. Any null or empty value, including dates the generator could not
        /// format, appears as "-".
        /// </summary>
        public void AddRowsToReport(Table table, string raportDate, string queryDate)
        {
            RowAddToRaport(table, ReportTexts.ServiceNameTitle, ReportTexts.ServiceName);
            RowAddToRaport(table, ReportTexts.Subject, DataForGeneratingVatStatusReport.IdentyficationData.Name);
            RowAddToRaport(table, ReportTexts.Nip, DataForGeneratingVatStatusReport.IdentyficationData.Nip);
            RowAddToRaport(table, ReportTexts.Regon, DataForGeneratingVatStatusReport.IdentyficationData.Regon);
            RowAddToRaport(table, ReportTexts.AccountNumber, DataForGeneratingVatStatusReport.AccountNumber);
            RowAddToRaport(table, ReportTexts.AccountStatus, DataForGeneratingVatStatusReport.StatusResult);
            RowAddToRaport(table, ReportTexts.ReportDate, raportDate);
            RowAddToRaport(table, ReportTexts.QueryDate, queryDate);
        }

        /// <summary>
        /// The title joins the NIP and the account number and is used as the default file name in
        /// the save dialog.
        /// </summary>
        public string ReportTitle => $"Raport status konta {DataForGeneratingVatStatusReport.IdentyficationData.Nip}_{DataForGeneratingVatStatusReport.AccountNumber}";
        /// <summary>
        /// Declared explicitly, so it is reachable only through IReportWhiteList. The generator
        /// uses that interface, so portrait mode still applies.
        /// </summary>
        bool IReportWhiteList.LandscapeMode => false;
        public int PageMarginWidth => 20;
        public int PageMarginHeight => 10;
    }
}

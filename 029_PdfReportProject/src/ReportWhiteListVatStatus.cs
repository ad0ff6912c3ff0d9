/*
 * Builds the portrait report on a subject's VAT status: a title, then a two-column table with
 * identity, account, an optional address, the registration history, the status, the query dates
 * and the request identifier. Row values come from DataForGeneratingVatStatusReport and its date
 * getters; null or empty values print "-". It reuses the base class for the header style, the
 * table layout, the service note and the footer.
 */
using Aspose.Pdf;
using Aspose.Pdf.Text;
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class ReportWhiteListVatStatus : ReportWhiteListBase, IReportWhiteList
    {
        public ReportWhiteListVatStatus(DataForGeneratingVatStatusReport dataForGeneratingVatStatusReport) : base(dataForGeneratingVatStatusReport)
        {
        }

        /// <summary>
        /// All four parts are required because AddRowsToReport dereferences IdentyficationData,
        /// RegistrationData and ReportInfo directly. If this returns false, the generator stops
        /// with its missing-parameters error.
        /// </summary>
        public bool AllDataExist() => DataForGeneratingVatStatusReport != null && DataForGeneratingVatStatusReport.IdentyficationData != null && DataForGeneratingVatStatusReport.RegistrationData != null && DataForGeneratingVatStatusReport.ReportInfo != null;

        public void AddHeader(Page page)
        {
            AddHeader(page, "RAPORT - STATUS PODMIOTU W VAT");
        }

        public void AddRowsToReport(Table table, string raportDate, string queryDate)
        {
            RowAddToRaport(table, ReportTexts.ServiceNameTitle, ReportTexts.ServiceName);
            RowAddToRaport(table, ReportTexts.Subject, DataForGeneratingVatStatusReport.IdentyficationData.Name);
            RowAddToRaport(table, ReportTexts.Nip, DataForGeneratingVatStatusReport.IdentyficationData.Nip);
            RowAddToRaport(table, ReportTexts.Regon, DataForGeneratingVatStatusReport.IdentyficationData.Regon);
            RowAddToRaport(table, ReportTexts.Krs, DataForGeneratingVatStatusReport.IdentyficationData.Krs);
            RowAddToRaport(table, ReportTexts.AccountNumber, DataForGeneratingVatStatusReport.AccountNumber);
            // The address row appears only when the subject has an address. Its label comes from
            // the address type: working address when present, otherwise residence address.
            var address = DataForGeneratingVatStatusReport.IdentyficationData.GetAddress();
            if (address != null)
            {
                RowAddToRaport(table, address.Description, address.Address);
            }
            // Each registration event prints a date row and a basis row. Events that never
            // happened show "-" in both cells.
            RowAddToRaport(table, ReportTexts.RegistrationDate, DataForGeneratingVatStatusReport.GetRegistrationDateText());
            RowAddToRaport(table, ReportTexts.RegistrationDenialDate, DataForGeneratingVatStatusReport.GetRegistrationDenialDateText());
            RowAddToRaport(table, ReportTexts.RegistrationDenialBasis, DataForGeneratingVatStatusReport.RegistrationData.RegistractionDenialBasis);
            RowAddToRaport(table, ReportTexts.RemovalDate, DataForGeneratingVatStatusReport.GetRegistrationRemovalDateText());
            RowAddToRaport(table, ReportTexts.RemovalBasis, DataForGeneratingVatStatusReport.RegistrationData.RemovalBasis);
            RowAddToRaport(table, ReportTexts.RegistrationRestorationDate, DataForGeneratingVatStatusReport.GetRegistrationRestorationDateText());
            RowAddToRaport(table, ReportTexts.RegistrationRestorationBasis, DataForGeneratingVatStatusReport.RegistrationData.RestorationBasis);
            RowAddToRaport(table, ReportTexts.VatStatus, DataForGeneratingVatStatusReport.StatusResult);
            RowAddToRaport(table, ReportTexts.ReportDate, raportDate);
            RowAddToRaport(table, ReportTexts.QueryDate, queryDate);
            // The request identifier is printed only in this report.
            RowAddToRaport(table, ReportTexts.QueryId, DataForGeneratingVatStatusReport.ReportInfo.RequestId);
        }

        /// <summary>
        /// The title contains the NIP and serves as the default file name.
        /// </summary>
        public string ReportTitle => $"Raport status VAT {DataForGeneratingVatStatusReport.IdentyficationData.Nip}";
        public bool LandscapeMode => false;
        public int PageMarginWidth => 20;
        /// <summary>
        /// Top and bottom margins are 10 points and left and right margins 20, giving a 555-point
        /// table on portrait A4.
        /// </summary>
        public int PageMarginHeight => 10;
    }
}

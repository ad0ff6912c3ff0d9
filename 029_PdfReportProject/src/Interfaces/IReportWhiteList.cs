/*
 * Describes a PDF report built with Aspose.Pdf: implementers fill a table with rows from the
 * report and query dates, add a header, service info and footer, and supply the title, orientation
 * and margins.
 */
using Aspose.Pdf;

namespace PdfReportProject.Interfaces
{
    public interface IReportWhiteList : IReportWhiteListBase
    {
        void AddRowsToReport(Table table, string raportDate, string queryDate);

        void AddHeader(Page page);
        void AddServiceInfo(Document document);
        void AddFooter(Document document);
        string ReportTitle { get; }
        void ConfigureTable(Table table, Page page, int pageMarginWidth);
        bool AllDataExist();
        bool LandscapeMode { get; }
        int PageMarginWidth { get; }
        int PageMarginHeight { get; }
    }
}

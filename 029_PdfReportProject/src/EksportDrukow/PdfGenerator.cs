/*
 * Builds a PDF file from any IReportWhiteList and reports the outcome as a Status instead of
 * throwing. The sequence is fixed: set margins and orientation, add the header, optionally add the
 * service note, configure and fill the table, lay out the paragraphs, add the service note if it
 * was not added earlier, stamp the footer, then save. Layout must run before the service note and
 * footer so that both see every page the table spills onto. The report object supplies all content
 * and sizes; this class only orders the calls.
 */
using System;
using Aspose.Pdf;
using ExceptionExtensionProject;
using PdfReportProject;
using PdfReportProject.Interfaces;
using StatusOperacji;

namespace EksportDrukow
{
    public class PdfGenerator
    {
        /// <summary>
        /// Every construction sets up the Aspose.Pdf license from the named resource, before any
        /// document is created.
        /// </summary>
        public PdfGenerator()
        {
            var licence = new Aspose.Pdf.License();
            licence.SetLicense("PdfReportProject.AsposeLicence.Aspose.Pdf.lic");
            licence.Embedded = true;
        }

        public Status CreatePdfFileStatusReport(string pdfFilePath, IReportWhiteList reportWhiteList)
        {
            var result = new Status(true);

            // Missing or incomplete input fails fast with a failed Status. No document is created
            // and no file is written.
            if (reportWhiteList == null || !reportWhiteList.AllDataExist())
            {
                result.Success = false;
                result.Message = "Podczas generowania raportu wystąpił błąd.";
                result.Details = "Brak parametrów do wygenerowania raportu";
                return result;
            }

            try
            {
                // Both dates are formatted once here and passed as strings to AddRowsToReport.
                // Each is null when ReportInfo or the date is missing, and the row then shows "-".
                var raportDate = reportWhiteList.DataForGeneratingVatStatusReport?.ReportInfo?.ReportDate?.ToString("dd.MM.yyyy");
                var queryDate = reportWhiteList.DataForGeneratingVatStatusReport?.ReportInfo?.QueryDate?.ToString("dd.MM.yyyy HH:mm:ss");
                var pageMarginWidth = reportWhiteList.PageMarginWidth;
                var pageMarginHeight = reportWhiteList.PageMarginHeight;

                using (var document = new Document())
                {
                    // MarginInfo takes left, bottom, right and top, so the width margin is applied
                    // left and right and the height margin top and bottom.
                    document.PageInfo.Margin = new MarginInfo(pageMarginWidth, pageMarginHeight, pageMarginWidth, pageMarginHeight);
                    var page = document.Pages.Add();

                    // Ustalenie orientacji strony
                    if (reportWhiteList.LandscapeMode)
                    {
                        // Overflow pages take the document's page info, so it is turned to landscape too.
                        document.PageInfo.Width = PageSize.A4.Height;
                        document.PageInfo.Height = PageSize.A4.Width;
                        page.PageInfo = new PageInfo
                        {
                            Width = PageSize.A4.Height,
                            Height = PageSize.A4.Width,
                            Margin = new MarginInfo(pageMarginWidth, pageMarginHeight, pageMarginWidth, pageMarginHeight)
                        };
                    }

                    // Header raportu
                    reportWhiteList.AddHeader(page);

                    // Informacje o raporcie
                    var infoServiceAdded = false;
                    // The accounts report puts the service note above the table. The other reports
                    // get it after layout, on the last page, below the table.
                    if (reportWhiteList is ReportAccountsStatus)
                    {
                        reportWhiteList.AddServiceInfo(document);
                        infoServiceAdded = true;
                    }

                    // Tabela z danymi
                    var table = new Table();
                    // Column widths are derived from the page width, so this call must come after
                    // the orientation has been set.
                    reportWhiteList.ConfigureTable(table, page, pageMarginWidth);
                    reportWhiteList.AddRowsToReport(table, raportDate, queryDate);

                    page.Paragraphs.Add(table);
                    // Laying out now creates any overflow pages. Without this, the service note
                    // and the footer stamps would only reach the pages that existed before the
                    // table was placed.
                    document.ProcessParagraphs();

                    if (!infoServiceAdded)
                    {
                        reportWhiteList.AddServiceInfo(document);
                    }
                    // Footer raportu
                    reportWhiteList.AddFooter(document);

                    // Zapisanie raportu do pliku
                    document.Save(pdfFilePath);
                    document.FreeMemory();
                }
            }
            catch (Exception ex)
            {
                // Any exception during building or saving becomes a failed Status, with ErrorInfo
                // of the exception as details.
                result.Success = false;
                result.Message = "Podczas generowania raportu wystąpił błąd.";
                result.Details = ex.ErrorInfo();
            }

            return result;
        }
    }
}

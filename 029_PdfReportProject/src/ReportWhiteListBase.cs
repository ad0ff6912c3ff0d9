/*
 * Shared building blocks for the reports. It provides two-column label/value rows, the bold title,
 * the service note, the footer stamp and the two-column table layout. The derived reports call
 * these in the order PdfGenerator dictates. AddServiceInfo and AddFooter work on the whole
 * document, so where their output lands depends on when layout has run.
 */
using Aspose.Pdf;
using Aspose.Pdf.Text;
using PdfReportProject.Interfaces;
using System.Linq;

namespace PdfReportProject
{
    public class ReportWhiteListBase : IReportWhiteListBase
    {
        public ReportWhiteListBase(DataForGeneratingVatStatusReport dataForGeneratingVatStatusReport)
        {
            DataForGeneratingVatStatusReport = dataForGeneratingVatStatusReport;
        }

        public ReportWhiteListBase()
        {
        }

        /// <summary>
        /// Null when the parameterless constructor is used, as ReportAccountsStatus does.
        /// </summary>
        public DataForGeneratingVatStatusReport DataForGeneratingVatStatusReport { get; }

        /// <summary>
        /// Every row has a fixed height of 42 points. The label is in regular type and the value in
        /// bold, both at 9 points. Null or empty values are replaced with "-".
        /// </summary>
        protected void RowAddToRaport(Table table, string headerName, string value)
        {
            var row = table.Rows.Add();
            row.FixedRowHeight = 42;
            var headerNameCell = row.Cells.Add(headerName);
            headerNameCell.DefaultCellTextState.FontSize = 9;
            headerNameCell.VerticalAlignment = VerticalAlignment.Center;

            value = string.IsNullOrEmpty(value) ? "-" : value;
            var valueCell = row.Cells.Add(value);
            valueCell.DefaultCellTextState.FontStyle = FontStyles.Bold;
            valueCell.DefaultCellTextState.FontSize = 9;
            valueCell.VerticalAlignment = VerticalAlignment.Center;
        }

        /// <summary>
        /// The title is bold, 14-point and centred, with 5 points below it. Derived reports may add
        /// further lines after it.
        /// </summary>
        protected void AddHeader(Page page, string headerContent)
        {
            var headerFragment = new TextFragment(headerContent);
            headerFragment.TextState.FontStyle = FontStyles.Bold;
            headerFragment.TextState.Font = FontRepository.FindFont("Verdana");
            headerFragment.TextState.FontSize = 14;
            headerFragment.TextState.HorizontalAlignment = HorizontalAlignment.Center;
            headerFragment.Margin = new MarginInfo(0, 0, 0, 5);
            page.Paragraphs.Add(headerFragment);
        }

        /// <summary>
        /// The note goes onto whatever page is last at the moment of the call. Calling it before
        /// layout places it on the first page, above the table; calling it after layout places it
        /// below the table on the final page.
        /// </summary>
        public void AddServiceInfo(Document document)
        {
            var infoFragment = new TextFragment("Sprawdzono za pomocą Wykazu podatników VAT udostępnionego przez Ministerstwo\u00A0Finansów")
            {
                Margin = new MarginInfo(0, 0, 0, 10),
                HorizontalAlignment = HorizontalAlignment.Center,
                TextState =
                {
                    Font = FontRepository.FindFont("Verdana"),
                    FontSize = 9
                }
            };
            document.Pages.Last().Paragraphs.Add(infoFragment);
        }

        /// <summary>
        /// A single stamp is applied to each page that exists at the time of the call. Pages
        /// created by a later layout would carry no footer, so this call comes after
        /// ProcessParagraphs.
        /// </summary>
        public void AddFooter(Document document)
        {
            var textFooter = new TextStamp("Wygenerowano w programie DRUKI Nordazo Wydawnictwa Podatkowego Nordazo - www.BraneTor.pl");
            textFooter.TextState.FontSize = 6;
            textFooter.TextState.Font = FontRepository.FindFont("Verdana");
            textFooter.BottomMargin = 10;
            textFooter.HorizontalAlignment = HorizontalAlignment.Center;
            textFooter.VerticalAlignment = VerticalAlignment.Bottom;
            foreach (var page in document.Pages)
            {
                page.AddStamp(textFooter);
            }
        }

        /// <summary>
        /// The label column is 185 points wide and the value column takes the rest of the page. For
        /// example, portrait A4 with a margin of 20 gives 595 − 40 − 185 = 370. Padding is applied
        /// to the left side only.
        /// </summary>
        public void ConfigureTable(Table table, Page page, int pageMarginWidth)
        {
            var headerWidth = 185;
            var dataWidth = System.Math.Floor(page.PageInfo.Width - (pageMarginWidth * 2) - headerWidth);

            table.Margin = new MarginInfo(0, 0, 0, 10);
            table.Border = new BorderInfo(BorderSide.All, 0.3f, Color.Black);
            table.DefaultCellBorder = new BorderInfo(BorderSide.All, 0.3f, Color.Black);
            table.DefaultCellTextState.Font = FontRepository.FindFont("Verdana");
            table.DefaultCellPadding = new MarginInfo(5, 0, 0, 0);
            table.ColumnWidths = $"{headerWidth} {dataWidth}";
        }
    }
}

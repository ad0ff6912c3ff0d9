/*
 * Builds the landscape multi-subject report: one table row per bank-account entry, numbered from
 * 1. PdfGenerator calls AddHeader, AddServiceInfo (before the table for this type), ConfigureTable
 * and AddRowsToReport in that order. It then lays out, stamps the footer from the base class and
 * saves. The base class is created without VAT data, so only the accounts list feeds this report.
 */
using System;
using System.Collections.Generic;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CyvoLin;
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class ReportAccountsStatus : ReportWhiteListBase, IReportWhiteList
    {
        /// <summary>
        /// Captured once in the constructor, so the file title and the "generated" line in the
        /// header show the same moment.
        /// </summary>
        private readonly DateTime currentDateTime;

        public ReportAccountsStatus(List<DataForGeneratingAccountsStatusReport> dataForGeneratingAccountsStatusReport)
        {
            DataForGeneratingAccountsStatusReport = dataForGeneratingAccountsStatusReport;
            currentDateTime = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime.Value;
        }

        /// <summary>
        /// Day and month are not zero-padded, so the fifth day of the third month yields "_5_3_"
        /// followed by the year.
        /// </summary>
        public string ReportTitle => $"Raport statusu kont bankowych_{currentDateTime.Day}_{currentDateTime.Month}_{currentDateTime.Year}";
        public List<DataForGeneratingAccountsStatusReport> DataForGeneratingAccountsStatusReport { get; }
        /// <summary>
        /// Makes PdfGenerator swap the A4 width and height, which gives a page 842 points wide.
        /// </summary>
        public bool LandscapeMode => true;
        public int PageMarginWidth => 20;
        public int PageMarginHeight => 20;

        public void AddHeader(Page page)
        {
            AddHeader(page, "ZESTAWIENIE STATUSÓW RACHUNKÓW BANKOWYCH PODMIOTÓW" + Environment.NewLine + "Z BAZY PODMIOTÓW PROGRAMU DRUKI NORDAZO");

            // Data wykonania sprawdzenia
            var dataFragment = new TextFragment($"Data wygenerowania raportu: {currentDateTime:dd.MM.yyyy HH:mm:ss}");
            dataFragment.TextState.Font = FontRepository.FindFont("Verdana");
            dataFragment.TextState.FontSize = 10;
            dataFragment.TextState.HorizontalAlignment = HorizontalAlignment.Center;
            dataFragment.Margin = new MarginInfo(0, 0, 0, 10);
            page.Paragraphs.Add(dataFragment);
        }

        public void AddRowsToReport(Table table, string raportDate, string queryDate)
        {
            AddTableHeader(table);
            for (var i = 0; i < DataForGeneratingAccountsStatusReport.Count; i++)
            {
                RowAddToRaport(table, DataForGeneratingAccountsStatusReport[i], i + 1);
            }
        }

        /// <summary>
        /// Always true, so the generator never rejects this report. An empty list produces a table
        /// with only the header row.
        /// </summary>
        public bool AllDataExist() => true;

        /// <summary>
        /// The generator reaches this method through IReportWhiteList, not the base version it
        /// hides. Five columns have fixed widths totalling 560, and the date column takes the rest.
        /// For example, on landscape A4 with a margin of 20: 842 − 40 − 560 = 242.
        /// </summary>
        public void ConfigureTable(Table table, Page page, int pageMarginWidth)
        {
            //Ta wartość nie zależy bezpośrednio od wartości marginesu programu
            var lpWidth = 30;
            var accountNumberWidth = 80;
            var nameWidth = 160;
            var nipWidth = 70;
            var statusWidth = 220;
            var dataWidth = Math.Floor(page.PageInfo.Width - (pageMarginWidth * 2) - lpWidth - accountNumberWidth - nameWidth - nipWidth - statusWidth);

            table.Margin = new MarginInfo(0, 0, 0, 20);
            table.Border = new BorderInfo(BorderSide.All, 0.3f, Color.Black);
            table.DefaultCellBorder = new BorderInfo(BorderSide.All, 0.3f, Color.Black);
            table.DefaultCellTextState.Font = FontRepository.FindFont("Verdana");
            table.DefaultCellTextState.FontSize = 9;
            table.DefaultCellPadding = new MarginInfo(5, 5, 5, 5);
            table.ColumnWidths = $"{lpWidth} {dataWidth} {accountNumberWidth} {nameWidth} {nipWidth} {statusWidth}";
        }

        private void AddTableHeader(Table table)
        {
            var row = table.Rows.Add();
            // The header row has a fixed 40-point height and a grey background; the data rows
            // below only set a minimum height.
            row.FixedRowHeight = 40;
            row.BackgroundColor = Color.LightGray;
            AddTableHeaderCell(row, "LP");
            AddTableHeaderCell(row, "Nazwa");
            AddTableHeaderCell(row, "NIP");
            AddTableHeaderCell(row, "Nr rachunku bankowego");
            AddTableHeaderCell(row, "Data");
            AddTableHeaderCell(row, "Status");
        }

        /// <summary>
        /// Cells are added in header order: number, name, NIP, account, query date, status. A
        /// missing query date shows "-".
        /// </summary>
        protected void RowAddToRaport(Table table, DataForGeneratingAccountsStatusReport data, int lp)
        {
            var row = table.Rows.Add();
            row.MinRowHeight = 20;
            AddCell(row, lp.ToString(), HorizontalAlignment.Center);
            AddCell(row, data.Name, HorizontalAlignment.Left);
            AddCell(row, data.Nip, HorizontalAlignment.Center);
            AddCell(row, data.AccountNumber, HorizontalAlignment.Center);
            AddCell(row, data.QueryDate?.ToString("dd.MM.yyyy"), HorizontalAlignment.Center);

            Color textColor = null;
            var horizontalAlignment = HorizontalAlignment.Left;
            // A known assignment colours the status green or red and keeps it left-aligned. An
            // unknown assignment leaves the default colour and centres the text.
            if (data.AccountAssigned.HasValue)
            {
                textColor = data.AccountAssigned.Value ? Color.Green : Color.Red;
            }
            else
            {
                horizontalAlignment = HorizontalAlignment.Center;
            }
            AddCell(row, data.StatusResult, textColor, horizontalAlignment);
        }

        private void AddTableHeaderCell(Row row, string value)
        {
            var cell = row.Cells.Add(value);
            cell.DefaultCellTextState.FontSize = 12;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Alignment = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Convenience overload that passes no colour, so the table's default text colour applies.
        /// </summary>
        protected void AddCell(Row row, string value, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left)
        {
            AddCell(row, value, null, horizontalAlignment);
        }

        protected void AddCell(Row row, string value, Color textColor, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left)
        {
            // Null, empty and whitespace-only values all print "-". The base class two-column rows
            // treat only null or empty this way.
            value = string.IsNullOrWhiteSpace(value) ? "-" : value;
            var cell = row.Cells.Add(value);
            cell.DefaultCellTextState.FontSize = 9;
            if (textColor != null)
            {
                cell.DefaultCellTextState.ForegroundColor = textColor;
            }
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Alignment = horizontalAlignment;
        }
    }
}

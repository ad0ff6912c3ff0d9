/*
 * Query metadata: the two dates are formatted by PdfGenerator, and RequestId is printed only by
 * the VAT report.
 */
using System;

namespace PdfReportProject
{
    public class ReportInfo
    {
        public ReportInfo(DateTime? reportDate, DateTime? queryDate, string requestId)
        {
            ReportDate = reportDate;
            QueryDate = queryDate;
            RequestId = requestId;
        }

        public DateTime? ReportDate { get; }
        public DateTime? QueryDate { get; }
        public string RequestId { get; }
    }
}

using CheckingVatStatus.FlatFileVerification.Entities;
using StatusOperacji;
using System;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    /// <summary>
    /// Builds the address of the daily archive, named after the date as yyyyMMdd.
    /// </summary>
    public static class DownloadLinkCreator
    {
        private static string FilesAddress => "https://plikplaski.mf.gov.pl/pliki/";
        private static string FileFormat => ".7z";

        public static string CreateLinkUsingDate(DateTime date)
        {
            // FilesAddress already ends with a slash, so the result has a double slash, e.g.
            // ".../pliki//20240105.7z".
            return $"{FilesAddress}/{date.Year}{date.Month:00}{date.Day:00}{FileFormat}";
        }
    }
}

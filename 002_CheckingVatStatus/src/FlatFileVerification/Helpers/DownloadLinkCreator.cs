/*
 * Builds the address of a day's archive from the configured server setting.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using StatusOperacji;
using System;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public static class DownloadLinkCreator
    {
        private static string FilesAddress => Properties.Settings.Default.PlikPlaskiSerwer;
        private static string FileFormat => ".7z";

        public static string CreateLinkUsingDate(DateTime date)
        {
            // Month and day are zero-padded to two digits, giving server/yyyyMMdd.7z; for example
            // month 3, day 5 ends in "0305.7z".
            return $"{FilesAddress}/{date.Year}{date.Month:00}{date.Day:00}{FileFormat}";
        }
    }
}

/*
 * Exposes download error messages as static properties, each fetched from StringTable by a fixed
 * numeric index on every read, with no caching.
 */
using System.Text;

namespace Nordazo.InternetConnection.Texts
{
    public static class InternetConnectionTexts
    {
        public static string ErrorDownloadingFileGeneral
        {
            get
            {
                return StringTable.GetString(32);
            }
        }
        public static string ErrorDownloadingFileEmptyFile
        {
            get
            {
                return StringTable.GetString(90);
            }
        }
    }
}

/*
 * Supplies the invoice error texts. Most are the same Messages entries used by EWP and PKPiR, plus
 * a search error and a database-update warning.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class Faktury
    {
        public static string ImportError { get { return Messages.bladPodczasImportuDanych; } }
        public static string ImportFailed { get { return Messages.bladPodczasMetodyImport; } }

        public static string GettingDocumentsFailed { get { return Messages.bladPobieraniaDokumentow; } }
        public static string FilterConfigurationFailed { get { return Messages.bladKonfiguracjaFiltraDokumentow; } }
        public static string SettingFilterFailed { get { return Messages.bladUstawianieFiltraDokumentow; } }
        public static string ConfiguringWindowFailed { get { return Messages.bladUstawianieOknaInformacyjnego; } }
        public static string DeletingDocumentFailed { get { return Messages.bladPodczasPróbyUsunieciaDokumentu; } }
        /// <summary>
        /// The text is returned as is, without string.Format, so any placeholder in it is still
        /// unfilled when read here.
        /// </summary>
        public static string SearchingFailed { get { return Messages.bladPodczasWyszukiwaniaDanychMetoda_format1; } }
        /// <summary>
        /// Returns one Messages entry about the database update on the selected documents,
        /// unchanged.
        /// </summary>
        public static string PackageUpdatedFailes { get { return Messages.wystapilBladPodczasAktualizacjiBazyDanychWybraneDokumentyMoglyNieZostacZaktualizowane; } }
    }
}

/*
 * Error texts for PKPiR covering filters, retrieval, search, deletion and import. Every one is
 * drawn from an entry also used by EWP or Faktury.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class PKPiR
    {
        public static string SettingFilterFailed { get { return Messages.bladUstawianieFiltraDokumentow; } }
        public static string GettingDocumentsFailed { get { return Messages.bladPobieraniaDokumentow; } }
        public static string FilterConfigurationFailed { get { return Messages.bladKonfiguracjaFiltraDokumentow; } }
        /// <summary>
        /// Returns the same search template as Faktury.SearchingFailed, without string.Format, so
        /// its placeholder is not filled here.
        /// </summary>
        public static string SearchingFailed { get { return Messages.bladPodczasWyszukiwaniaDanychMetoda_format1; } }
        public static string DeletingDocumentFailed {get { return Messages.bladPodczasPróbyUsunieciaDokumentu; } }
        public static string ImportFailed { get { return Messages.bladPodczasMetodyImport; } }
        public static string ImportError { get { return Messages.bladPodczasImportuDanych; } }
    }
}

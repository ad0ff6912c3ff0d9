/*
 * Groups error texts for EWP document operations: filter setup, document retrieval, the info
 * window, deletion and import. Each getter returns one Messages entry.
 */
namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// Static and stateless. Several properties return the same Messages entries as Faktury and
    /// PKPiR, so editing one entry changes the text in all three classes.
    /// </summary>
    public static class EWP
    {
        public static string FilterConfigurationFailed { get { return Messages.bladKonfiguracjaFiltraDokumentow; } }
        public static string SettingFilterFailed { get { return Messages.bladUstawianieFiltraDokumentow; } }
        public static string GettingDocumentsFailed { get { return Messages.bladPobieraniaDokumentow; } }
        public static string ConfiguringWindowFailed { get { return Messages.bladUstawianieOknaInformacyjnego; } }
        public static string DeletingDocumentFailed { get { return Messages.bladPodczasPróbyUsunieciaDokumentu; } }
        public static string ImportError { get { return Messages.bladPodczasImportuDanych; } }
        public static string ImportFailed { get { return Messages.bladPodczasMetodyImport; } }
    }
}

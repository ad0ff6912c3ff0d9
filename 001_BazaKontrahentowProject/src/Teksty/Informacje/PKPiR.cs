/*
 * Informs the user that the PKPiR document being deleted was changed by another database user and
 * that the document table will be refreshed.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class PKPiR
    {
        #region Properties

        public static string UsuwanieDanychNiekatualneDane
        {
            get { return "Dane usuwanego dokumentu PKPiR zostały zmienione przez innego użytkownika bazy danych. Tabela z listą dokumentów zostanie zaktualizowana."; }
        }

        #endregion Properties
    }
}

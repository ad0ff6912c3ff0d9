/*
 * Tells the user that the EWP document being deleted was changed by another database user and that
 * the document table will be refreshed.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class EWP
    {
        public static string UsuwanieDanychNiekatualneDane
        {
            get { return "Dane usuwanego dokumentu EWP zostały zmienione przez innego użytkownika bazy danych. Tabela z listą dokumentów zostanie zaktualizowana."; }
        }
    }
}

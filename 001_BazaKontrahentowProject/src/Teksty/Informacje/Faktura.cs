/*
 * Informs the user that the invoice being deleted was changed by another database user and that
 * the invoice list table will be refreshed.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class Faktura
    {
        #region Properties

        public static string UsuwanieDanychNiekatualneDane
        {
            get { return "Dane usuwanej faktury zostały zmienione przez innego użytkownika bazy danych. Tabela z listą faktur zostanie zaktualizowana."; }
        }

        #endregion Properties
    }
}

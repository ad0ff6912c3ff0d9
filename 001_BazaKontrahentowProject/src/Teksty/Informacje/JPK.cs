/*
 * Informs the user that the statement being deleted was changed by another database user and that
 * the statement list table will be updated.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class JPK
    {
        #region Properties

        public static string UsuwanieDanychNiekatualneDane
        {
            get { return "Dane usuwanego zestawienia zostały zmienione przez innego użytkownika bazy danych. Tabela z listą zestawień zostanie zaktualizowana."; }
        }

        #endregion Properties
    }
}

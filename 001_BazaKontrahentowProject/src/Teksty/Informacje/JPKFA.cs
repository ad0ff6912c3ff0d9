/*
 * Tells the user that the JPK_FA statement was changed by another database user and must be
 * generated again.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class JPKFA
    {
        public static string EdycjaDanychNiekatualneDane
        {
            get { return "Dane zestawienia JPK_FA zostały zmienione przez innego użytkownika bazy danych. Należy ponownie wygenerować zestawienie."; }
        }
    }
}

/*
 * Holds the question that asks whether to save a user whose data another database user changed
 * during editing.
 */
namespace BazaKontrahentowProject.Teksty.Pytania
{
    public static class Users
    {
        public static string SavingDataWasChanged
        {
            get { return "Podczas edycji użytkownika dane zostały zmienione przez innego użytkownika bazy danych. Czy na pewno chcesz zapisać zmiany?"; }
        }
    }
}

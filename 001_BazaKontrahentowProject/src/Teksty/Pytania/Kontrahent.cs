/*
 * Yes/no questions shown when saving a subject: whether to save over data that another user
 * changed, and whether to update contacts and relations first.
 */
namespace BazaKontrahentowProject.Teksty.Pytania
{
    public static class Kontrahent
    {
        public static string ZapisDanychNiekatualneDane
        {
            get { return "Podczas edycji kontrahenta dane zostały zmienione przez innego użytkownika bazy danych. Czy na pewno chcesz zapisać zmiany?"; }
        }

        public static string ZapisDanychAktualizacjaDanych
        {
            get
            {
                return "Przed zapisem danych kontrahenta konieczna jest aktualizacja danych dotyczących jego kontaktów oraz relacji z innymi kontrahentami. Czy zaktualizować dane?";
            }
        }
    }
}

/*
 * Single informational text confirming that the subject database export has finished.
 */
namespace BazaKontrahentowProject.Teksty.Informacje
{
    public static class Eksport
    {
        public static string EksportZakonczony
        {
            get { return "Eksport bazy podmiotów został zakończony."; }
        }
    }
}

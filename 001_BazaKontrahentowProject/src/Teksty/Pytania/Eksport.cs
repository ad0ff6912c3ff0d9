/*
 * Holds the yes/no question that asks whether to really abort the subject export.
 */
namespace BazaKontrahentowProject.Teksty.Pytania
{
    public static class Eksport
    {
        public static string CzyChceszPrzerwac
        {
            get { return "Czy na pewno chcesz przerwać eksport podmiotów?"; }
        }
    }
}

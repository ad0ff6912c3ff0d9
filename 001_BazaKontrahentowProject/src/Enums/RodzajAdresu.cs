/*
 * Address kind: none, primary address, or correspondence address.
 */
namespace BazaKontrahentowProject.Enums
{
    public enum RodzajAdresu
    {
        BRAK_DANYCH = 0,
        ADRES_PODSTAWOWY = 1,
        ADRES_DO_KORESPONDENCJI = 2
    }
}

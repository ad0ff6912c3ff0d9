/*
 * Legal status: no data, natural person, or non-natural person.
 */
namespace BazaKontrahentowProject.Enums
{
    public enum StatusPrawny
    {
        BRAK_DANYCH = 0,
        OSOBA_FIZYCZNA = 1,
        PODMIOT_NIEBEDACY_OSOBA_FIZYCZNA = 2
    }
}

/*
 * Four values. BRAK_DANYCH is zero, so an unset field holds it.
 */
namespace BraneTor.Enums
{
	public enum TrybOknoKontrahent
	{
		BRAK_DANYCH,
		STANDARDOWY,
		WYBIERANIE_RELACJI,
		WYBIERANIE_KONTAKTU
	}
}

/*
 * Four values. STANDARD is zero, so an unset field holds it.
 */
namespace BraneTor.Enums
{
	public enum TrybOknoBazaKontrahentow
	{
		STANDARD,
		WSKAZYWANIE_KONTRAHENTA_DO_RELACJI,
		WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU,
		DODAWANIE_KONTRAHENTA_DO_BAZY
	}
}

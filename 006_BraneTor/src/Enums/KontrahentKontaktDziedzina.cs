/*
 * Two values. BRAK_DANYCH is zero and is therefore the default.
 */
namespace BraneTor.Enums
{
	public enum KontrahentKontaktDziedzina
	{
		BRAK_DANYCH,
		WYSŁANIE_DRUKU
	}
}

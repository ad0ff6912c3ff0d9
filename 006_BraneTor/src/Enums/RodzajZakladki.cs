/*
 * Two values. DRUK is zero and is therefore the default.
 */
namespace BraneTor.Enums
{
	public enum RodzajZakladki
	{
		DRUK,
		STRONA_STARTOWA
	}
}

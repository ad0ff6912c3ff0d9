/*
 * Two values. REJESTRACJA is zero and is therefore the default.
 */
namespace BraneTor.Enums
{
	public enum TrybOknoAktywacja
	{
		REJESTRACJA,
		REJESTRACJA_I_AKTYWACJA
	}
}

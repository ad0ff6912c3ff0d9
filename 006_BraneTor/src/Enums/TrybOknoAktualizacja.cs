/*
 * Values start at 1, so an unset field holds 0, which names no member.
 */
namespace BraneTor.Enums
{
	public enum TrybOknoAktualizacja
	{
		Prosty_Komunikat = 1,
		Info_Jest_Aktualizacja = 2,
		Info_Jest_Pobrany_Instalator = 3
	}
}

/*
 * OGOLNE is explicitly zero, so WYSYLANIE_DRUKOW through UZYTKOWNICY take 1 to 5.
 */
namespace BraneTor.Enums
{
	public enum ZakladkiUstawienia
	{
		BRAK_DANYCH,
		OGOLNE = 0,
		WYSYLANIE_DRUKOW,
		SERWER_PROXY,
		DRUKOWANIE,
		BAZA_DANYCH,
		UZYTKOWNICY
	}
}

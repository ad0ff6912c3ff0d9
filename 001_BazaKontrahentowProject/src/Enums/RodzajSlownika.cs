/*
 * Identifies which code dictionary a lookup refers to, with a Polish display name in each
 * Description. Some dictionaries appear more than once, for example plain and versioned country
 * codes. Each version is a separate member with its own value and description, so callers must
 * pick the exact variant they need.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum RodzajSlownika
    {
        [Description("Brak")] BRAK_DANYCH = 0,
        [Description("Kody gmin")] TKodGminy = 1,
        [Description("Kody krajów")] TKodKraju = 2,
		[Description("Kody krajów UE")] TKodKrajuUE = 3,
		[Description("Kody urzędów skarbowych")] TKodUS = 4,
		[Description("Kody naczelników urzędów skarbowych")] TKodNaczUS = 5,
		[Description("Kody województw")] TKodWojewodztw = 6,
		[Description("Kody powiatów")] TKodPowiatow = 7,
		[Description("Rodzaje terytoriów")] TRodzajTERYT = 8,
		[Description("Kody działów specjalnych produkcji rolnej")] TNrDzialu = 9,
		[Description("Kody PKD (5 znaków)")] PodklasyPKD_Type = 10,
		[Description("Kody PKD (4 znaki)")] KlasyPKD_Type = 11,
		[Description("Rodzaj identyfikatora zagranicznego")] TRodzajId = 12,
		[Description("Rodzaje rejestrów")] TKodRR = 13,
		[Description("Szczególne formy prawne")] TKodOR = 14,
		[Description("Rodzaj dokumentu tożsamości")] TRodzajDokToz = 15,
		/// <summary>
		/// No member has value 16; the numbering jumps from 15 to 17. Code that loops over 0..N or
		/// indexes an array by value would hit a gap.
		/// </summary>
		[Description("Kody PKD (4 znaki) v2")] KlasyPKDSprawozdania_Type = 17,
		[Description("Kody PKD (5 znaków) v2")] PodklasyPKDSprawozdania_Type = 18,
		[Description("Kody krajów dla JPK")] TKodKrajuJPK = 19,
		/// <summary>
		/// The versioned members from here to 25 sit beside their plain counterparts rather than
		/// replacing them.
		/// </summary>
		[Description("Kody krajów (v7-0E)")] TKodKraju_v7_0E = 20,
		[Description("Kody urzędów skarbowych z wykluczeniem kodów wyspcjalizowanych urzędów skarbowych (v7-0E)")] TKodUS1_v7_0E = 21,
		[Description("Słownik szczególnych form prawnych (v5-0E)")] TKodOR_v5_0E = 22,
		[Description("Kody krajów UE (v3-0E)")] TKodKrajuUE_v3_0E = 23,
		[Description("Kody gmin (v10-0E)")] TKodGminy_v10_0E = 24,
		[Description("Kody krajów (v9-0E)")] TKodKraju_v9_0E = 25,
		/// <summary>
		/// KategoriaZakupu, Usluga and KategoriaSprzedazy close the list at 26–28, so a new
		/// dictionary kind would take 29.
		/// </summary>
		[Description("Kategorie zakupu")] KategoriaZakupu = 26,
		[Description("Usługi")] Usluga = 27,
		[Description("Kategorie sprzedaży")] KategoriaSprzedazy = 28,
	}
}

/*
 * Relations between two contractors (family, business, corporate, employment), each with a Polish
 * display text and a Kolejnosc number independent of its enum value. The non-negative Kolejnosc
 * numbers run from 0 to 27 with no gaps or repeats across the 28 relations. A new member should
 * therefore take Kolejnosc 28, or existing numbers must be shifted to keep that sequence.
 */
using KolejnoscAttributeProject;
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum RelacjeMiedzyKontrahentami
    {
        /// <summary>
        /// The blank entry carries Kolejnosc -1, below every other member's number.
        /// </summary>
        [Description(" "), Kolejnosc(-1)]
        BRAK_DANYCH = 0,
        /// <summary>
        /// Kolejnosc differs from the value here. MAŁŻONEK is 1 but MAŁŻONKA carries Kolejnosc 0,
        /// so by that number the family entries run MAŁŻONKA, MAŁŻONEK, MATKA, OJCIEC, CÓRKA, SYN.
        /// </summary>
        [Description("małżonek"), Kolejnosc(1)]
        MAŁŻONEK = 1,
        [Description("małżonka"), Kolejnosc(0)]
        MAŁŻONKA = 2,
        [Description("syn"), Kolejnosc(5)]
        SYN = 3,
        [Description("córka"), Kolejnosc(4)]
        CÓRKA = 4,
        [Description("ojciec"), Kolejnosc(3)]
        OJCIEC = 5,
        [Description("matka"), Kolejnosc(2)]
        MATKA = 6,
        [Description("wspólnik"), Kolejnosc(6)]
        WSPOLNIK = 7,
        [Description("partner"), Kolejnosc(7)]
        PARTNER = 8,
        [Description("komandytariusz"), Kolejnosc(10)]
        KOMANDYTARIUSZ = 9,
        [Description("komplementariusz"), Kolejnosc(11)]
        KOMPLEMENTARIUSZ = 10,
        [Description("akcjonariusz"), Kolejnosc(12)]
        AKCJONARIUSZ = 11,
        [Description("członek zarządu"), Kolejnosc(13)]
        CZLONEK_ZARZADU = 12,
        [Description("członek rady nadzorczej"), Kolejnosc(14)]
        CZLONEK_RADY_NADZORCZEJ = 13,
        [Description("członek komisji rewizyjnej"), Kolejnosc(15)]
        CZLONEK_KOMISJI_REWIZYJNEJ = 14,
        [Description("spółka dominująca"), Kolejnosc(16)]
        SPOLKA_DOMINUJACA = 15,
        [Description("spółka zależna"), Kolejnosc(17)]
        SPOLKA_ZALEZNA = 16,
        [Description("spółdzielnia zależna"), Kolejnosc(18)]
        SPOLDZIELNIA_ZALEZNA = 17,
        [Description("spółka powiązana"), Kolejnosc(19)]
        SPOLKA_POWIAZANA = 18,
        [Description("jednostka dominująca"), Kolejnosc(20)]
        JEDNOSTKA_DOMINUJACA = 19,
        [Description("jednostka dominująca niższego szczebla"), Kolejnosc(21)]
        JEDNOSTKA_DOMINUJACA_NIZSZEGO_SZCZEBLA = 20,
        [Description("jednostka dominująca wyższego szczebla"), Kolejnosc(22)]
        JEDNOSTKA_DOMINUJACA_WYZSZEGO_SZCZEBLA = 21,
        [Description("wspólnik jednostki współzależnej"), Kolejnosc(23)]
        WSPOLNIK_JEDNOSTKI_WSPOLZALEZNEJ = 22,
        [Description("znaczący inwestor"), Kolejnosc(24)]
        ZNACZACY_INWESTOR = 23,
        [Description("jednostka zależna"), Kolejnosc(25)]
        JEDNOSTKA_ZALEZNA = 24,
        [Description("jednostka współzależna"), Kolejnosc(26)]
        JEDNOSTKA_WSPOLZALEZNA = 25,
        [Description("jednostka stowarzyszona"), Kolejnosc(27)]
        JEDNOSTKA_STOWARZYSZONA = 26,
        /// <summary>
        /// PRACOWNIK and PRACODAWCA hold the last values, 27 and 28. Their Kolejnosc numbers, 8 and
        /// 9, fall between PARTNER (7) and KOMANDYTARIUSZ (10).
        /// </summary>
        [Description("pracownik"), Kolejnosc(8)]
        PRACOWNIK = 27,
        [Description("pracodawca"), Kolejnosc(9)]
        PRACODAWCA = 28,
    }
}

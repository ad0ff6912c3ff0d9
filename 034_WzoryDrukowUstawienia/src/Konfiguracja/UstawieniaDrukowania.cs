using WzoryDrukowUstawienia.Enums;

namespace WzoryDrukowUstawienia.Konfiguracja
{
    /// <summary>
    /// The user's printing settings, kept in the user configuration (XML).
    /// </summary>
    public class UstawieniaDrukowania
    {
        public TrybSkalowania TrybSkalowania { get; set; } = TrybSkalowania.Oryginalny;

        public bool CzyZachowacProporcje { get; set; } = true;

        /// <summary>
        /// The scale in percent, used with TrybSkalowania.Procentowy.
        /// </summary>
        public int Skala { get; set; } = 100;

        /// <summary>
        /// The top and left margins in millimetres.
        /// </summary>
        public int MarginesGorny { get; set; }

        public int MarginesLewy { get; set; }

        public WyrownanieDrukuPionowe WyrownanieDrukuPionowe { get; set; } = WyrownanieDrukuPionowe.Gorny;

        public WyrownanieDrukuPoziome WyrownanieDrukuPoziome { get; set; } = WyrownanieDrukuPoziome.Srodek;

        public bool CzyWylaczoneDrukowanieStopki { get; set; }

        public bool PrintFills { get; set; } = true;
    }
}

using KonfiguracjaUzytkownikaProjekt.Entities;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Konfiguracja wystawionych faktur
    /// </summary>
    public class KonfiguracjaFaktur
    {
        /// <summary>
        /// Filtry per uzytkownik
        /// </summary>
        public FakturaFiltr FakturaFiltr { get; set; }

        /// <summary>
        /// Filtry ZestawienieJPKFA per uzytkownik
        /// </summary>
        public ZestawienieJPKFAFiltr ZestawienieJPKFAFiltr { get; set; }

        /// <summary>
        /// Both filters are created so callers never meet a null filter, even with defaults only.
        /// </summary>
        public KonfiguracjaFaktur()
        {
            this.FakturaFiltr = new FakturaFiltr();
            this.ZestawienieJPKFAFiltr = new ZestawienieJPKFAFiltr();
        }
    }
}

/*
 * Pairs a sales and purchase records filter with a JPK records filter; the constructor creates
 * both, so a fresh configuration, or a loaded one lacking them, has no null filter.
 */
using KonfiguracjaUzytkownikaProjekt.Entities;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Konfiguracja Ewidencji wartości Sprzedaży/Zakupów
    /// </summary>
    public class KonfiguracjaEWP
    {
        public EWPFiltr EWPFiltr
        {
            get;
            set;
        }

        public JPK_EWPFiltr JPK_EWPFiltr
        {
            get;
            set;
        }

        public KonfiguracjaEWP()
        {
            this.EWPFiltr = new EWPFiltr();
            this.JPK_EWPFiltr = new JPK_EWPFiltr();
        }
    }
}

using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla Pkpiru
    /// </summary>
    public class PKPiRFiltr : BaseFilter
    {
        /// <summary>
        /// Both fields start as false and null, so a new filter has the name filter off and empty.
        /// </summary>
        private bool nazwaFiltrWlaczony;

        private string nazwaFiltr;

        /// <summary>
        /// Czy filtr NazwaFiltr powinien być uwzględniony
        /// </summary>
        public bool NazwaFiltrWlaczony
        {
            get
            {
                return nazwaFiltrWlaczony;
            }
            set
            {
                if (nazwaFiltrWlaczony != value)
                {
                    nazwaFiltrWlaczony = value;
                    NotifyPropertyChanged("NazwaFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// Filtr nazwy dla PKPiR
        /// </summary>
        public string NazwaFiltr
        {
            get
            {
                return nazwaFiltr;
            }
            set
            {
                if (nazwaFiltr != value)
                {
                    nazwaFiltr = value;
                    NotifyPropertyChanged("NazwaFiltr");
                }
            }
        }

        /// <summary>
        /// Konstruktor domyślny ustalający filtr daty na Pomiędzy
        /// </summary>
        public PKPiRFiltr()
        {
            // The date filter kind defaults to POMIEDZY, as in EWPFiltr and FakturaFiltr, whose
            // constructors note that ReadXml does not work for any other value.
            DataRodzajFiltra = DataRodzajFiltra.POMIEDZY;
        }
    }
}

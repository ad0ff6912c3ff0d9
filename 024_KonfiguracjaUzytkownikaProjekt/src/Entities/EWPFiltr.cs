using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla EWPów
    /// </summary>
    public class EWPFiltr : BaseFilter
    {
        private bool nazwaFiltrWlaczony;

        /// <summary>
        /// Starts as null. A change from null to an empty string counts as a change and raises a
        /// notification.
        /// </summary>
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
        /// Filtr nazwy EWPu
        /// </summary>
        public string NazwaFiltr
        {
            get
            {
                return nazwaFiltr;
            }
            set
            {
                // String != compares ordinally, so a change in letter case alone still raises a
                // notification.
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
        public EWPFiltr()
        {
            //Ustawienie domyślne na pomiędzy, na jakiekolwiek inne wartości ReadXml dla tego filtra nie działa
            DataRodzajFiltra = DataRodzajFiltra.POMIEDZY;
        }
    }
}

using KonfiguracjaUzytkownikaProjekt.Enums;
using System.Linq;
using System.Reflection;

namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla faktur
    /// </summary>
    public class FakturaFiltr : BaseFakturaFilter, System.ICloneable
    {
        private bool nrIdentyfikacyjnyNabywcyFiltrWlaczony;

        private string nrIdentyfikacyjnyNabywcy;

        private bool rodzajFakturyFiltrWlaczony;

        private RodzajFaktury rodzajFaktury;

        /// <summary>
        /// Czy filtr NrIdentyfikacyjnyNabywcy powinien być uwzględniony
        /// </summary>
        public bool NrIdentyfikacyjnyNabywcyFiltrWlaczony
        {
            get
            {
                return nrIdentyfikacyjnyNabywcyFiltrWlaczony;
            }
            set
            {
                if (nrIdentyfikacyjnyNabywcyFiltrWlaczony != value)
                {
                    nrIdentyfikacyjnyNabywcyFiltrWlaczony = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyNabywcyFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// Filtr numeru identyfikacyjnego nabywcy
        /// </summary>
        public string NrIdentyfikacyjnyNabywcy
        {
            get
            {
                return nrIdentyfikacyjnyNabywcy;
            }
            set
            {
                if (nrIdentyfikacyjnyNabywcy != value)
                {
                    nrIdentyfikacyjnyNabywcy = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyNabywcy");
                }
            }
        }

        /// <summary>
        /// Czy filtr RodzajFaktury powinien być uzwględniony
        /// </summary>
        public bool RodzajFakturyFiltrWlaczony
        {
            get
            {
                return rodzajFakturyFiltrWlaczony;
            }
            set
            {
                if (rodzajFakturyFiltrWlaczony != value)
                {
                    rodzajFakturyFiltrWlaczony = value;
                    NotifyPropertyChanged("RodzajFakturyFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// VAT czy korekta, dostępne wartości znajdują się w załączonym enumie
        /// </summary>
        public RodzajFaktury RodzajFaktury
        {
            get
            {
                return rodzajFaktury;
            }
            set
            {
                rodzajFaktury = value;
                NotifyPropertyChanged("RodzajFaktury");
            }
        }

        /// <summary>
        /// Konstruktor domyślny ustalający filtr daty na Pomiędzy i rodzaj faktury na VAT oraz filtr waluty na PLN
        /// </summary>
        public FakturaFiltr()
        {
            // Assigning in the constructor raises PropertyChanged before anyone can subscribe, so
            // it only sets the defaults.
            RodzajFaktury = RodzajFaktury.VAT;
            //Ustawienie domyślne na pomiędzy, na jakiekolwiek inne wartości ReadXml dla tego filtra nie działa
            DataRodzajFiltra = DataRodzajFiltra.POMIEDZY;
            // PLN is also the enum default. It is set explicitly so the default is visible here.
            Waluta = Waluty.PLN;
        }

        /// <summary>
        /// Metoda Clone, która zwraca identyczny obiekt
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // This copies every public property that has both a public getter and setter,
            // including inherited and XmlIgnore ones. Reference values are shared, not copied.
            // Properties added later are cloned automatically only if both accessors are public.
            PropertyInfo[] pi = this.GetType().GetProperties();
            // Constructor defaults are overwritten by the loop, and every copied property raises
            // PropertyChanged on the new object.
            FakturaFiltr filtrWynik = new FakturaFiltr();

            if (pi != null && pi.Any())
            {
                foreach (PropertyInfo p in pi)
                {
                    if (p.CanRead && p.CanWrite && p.GetGetMethod() != null && p.GetSetMethod() != null)
                    {
                        p.SetValue(filtrWynik, p.GetValue(this, null), null);
                    }
                }
            }
            return filtrWynik;
        }
    }
}

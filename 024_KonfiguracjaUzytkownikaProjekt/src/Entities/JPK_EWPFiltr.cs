/*
 * Adds a taxpayer identification number filter, made of an on/off flag and its value, to the EWP
 * filter. The date filter kind comes from the EWPFiltr constructor as POMIEDZY. The pair repeats
 * the one in BaseFakturaFilter because EWPFiltr does not derive from that class.
 */
namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla JPK z EWP
    /// </summary>
    public class JPK_EWPFiltr : EWPFiltr
    {
        private bool nrIdentyfikacyjnyPodatnikaFiltrWlaczony;

        private string nrIdentyfikacyjnyPodatnika;

        /// <summary>
        /// Czy filtr NrIdentyfikacyjnyPodatnika powinien być uwzględniony
        /// </summary>
        public bool NrIdentyfikacyjnyPodatnikaFiltrWlaczony
        {
            get
            {
                return nrIdentyfikacyjnyPodatnikaFiltrWlaczony;
            }
            set
            {
                // Notifies only on a real change, so reassigning the same flag raises nothing.
                if (nrIdentyfikacyjnyPodatnikaFiltrWlaczony != value)
                {
                    nrIdentyfikacyjnyPodatnikaFiltrWlaczony = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyPodatnikaFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// Filtr numeru identyfikacyjnego przedsiębiorcy dla JPK
        /// </summary>
        public string NrIdentyfikacyjnyPodatnika
        {
            get
            {
                return nrIdentyfikacyjnyPodatnika;
            }
            set
            {
                // String != compares contents, so null and an empty string still count as
                // different values.
                if (nrIdentyfikacyjnyPodatnika != value)
                {
                    nrIdentyfikacyjnyPodatnika = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyPodatnika");
                }
            }
        }
    }
}

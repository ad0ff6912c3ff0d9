/*
 * Holds the invoice-specific filter criteria shared by FakturaFiltr and ZestawienieJPKFAFiltr, on
 * top of the date filter in BaseFilter. Each criterion is an on/off flag plus a value. Every
 * setter calls NotifyPropertyChanged with its property's own name so bound views refresh. The
 * taxpayer and sale-date setters notify only on a real change, while the currency and update-flag
 * setters notify on every assignment.
 */
using System.Xml.Serialization;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt.Entities
{
    /// <summary>
    /// Zestaw filtrów dla faktur
    /// </summary>
    public class BaseFakturaFilter : BaseFilter
    {
        /// <summary>
        /// The switch and the value are separate fields, so turning the flag off leaves the entered
        /// number in place.
        /// </summary>
        private bool nrIdentyfikacyjnyPodatnikaFiltrWlaczony;

        private string nrIdentyfikacyjnyPodatnika;

        private bool dataSprzedazyFiltrWlaczony;

        private bool walutaFiltrWlaczony;

        /// <summary>
        /// Backs IsIncomeDocumentNeedToBeUpdatedFilterOn; the field name differs from the property,
        /// so the notification must keep using the property name.
        /// </summary>
        private bool isIncomeDocumentNeedToBeUpdatedOn;

        private Waluty waluta;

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
                if (nrIdentyfikacyjnyPodatnikaFiltrWlaczony != value)
                {
                    nrIdentyfikacyjnyPodatnikaFiltrWlaczony = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyPodatnikaFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// Filtr przedsiębiorcy
        /// </summary>
        public string NrIdentyfikacyjnyPodatnika
        {
            get
            {
                return nrIdentyfikacyjnyPodatnika;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises no event, while
                // null and empty still count as different.
                if (nrIdentyfikacyjnyPodatnika != value)
                {
                    nrIdentyfikacyjnyPodatnika = value;
                    NotifyPropertyChanged("NrIdentyfikacyjnyPodatnika");
                }
            }
        }

        /// <summary>
        /// Czy filtr DataSprzedaz powinien być uwzględniony
        /// </summary>
        [XmlIgnore()]
        public bool DataSprzedazyFiltrWlaczony
        {
            get
            {
                return dataSprzedazyFiltrWlaczony;
            }
            // Because of XmlIgnore this flag is neither written to nor read from XML, so after
            // deserialization it keeps whatever value the constructors leave.
            set
            {
                if (dataSprzedazyFiltrWlaczony != value)
                {
                    dataSprzedazyFiltrWlaczony = value;
                    NotifyPropertyChanged("DataSprzedazyFiltrWlaczony");
                }
            }
        }

        /// <summary>
        /// Czy filtr Waluta powinien być uzwględniony
        /// </summary>
        public bool WalutaFiltrWlaczony
        {
            get
            {
                return walutaFiltrWlaczony;
            }
            set
            {
                // No equality check here, so assigning the same value still raises a notification.
                walutaFiltrWlaczony = value;
                NotifyPropertyChanged("WalutaFiltrWlaczony");
            }
        }

        /// <summary>
        /// Określa, czy faktura powinna posiadać flagę aktualizacji
        /// </summary>
        public bool IsIncomeDocumentNeedToBeUpdatedFilterOn
        {
            get
            {
                return isIncomeDocumentNeedToBeUpdatedOn;
            }
            set
            {
                isIncomeDocumentNeedToBeUpdatedOn = value;
                NotifyPropertyChanged("IsIncomeDocumentNeedToBeUpdatedFilterOn");
            }
        }

        /// <summary>
        /// Dostępne waluty w oprogramowaniu
        /// </summary>
        public Waluty Waluta
        {
            get
            {
                return waluta;
            }
            set
            {
                // Also notifies on every assignment; FakturaFiltr and ZestawienieJPKFAFiltr set
                // PLN through this setter in their constructors.
                waluta = value;
                NotifyPropertyChanged("Waluta");
            }
        }
    }
}

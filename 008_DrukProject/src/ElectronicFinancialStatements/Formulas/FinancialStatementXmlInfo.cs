/*
 * Holds the values that identify a financial statement XML document and raises PropertyChanged
 * when one of them actually changes. The class is split into two partial parts in this file. One
 * part carries the notification plumbing. The other holds the constructors and the properties,
 * whose setters compare the old and new value before storing it and notifying. A second
 * constructor fills every property from a FinancialStatementXmlContentInfo.
 */
using System.Xml.Serialization;

namespace DrukProject.ElectronicFinancialStatements.Formulas
{
    public partial class FinancialStatementXmlInfo : System.MarshalByRefObject, System.ComponentModel.INotifyPropertyChanged
    {
	    #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name. The delegate is copied to a local
        /// first, so a handler removed on another thread between the null check and the call cannot
        /// cause a NullReferenceException.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion //INotifyPropertyChanged Members
    }

    public partial class FinancialStatementXmlInfo
    {
		#region Class constructors
        public FinancialStatementXmlInfo() { }

        /// <summary>
        /// Copies the six values through the property setters. A null argument leaves every string
        /// property null and WariantSprawozdania at 0. No notification reaches anyone here, because
        /// no handler can be attached before the constructor returns.
        /// </summary>
        public FinancialStatementXmlInfo(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            if (xmlContentInfo != null)
            {
                KodSprawozdania = xmlContentInfo.KodSprawozdania;
                PrzestrzenNazw = xmlContentInfo.PrzestrzenNazw;
                WariantSprawozdania = xmlContentInfo.WariantSprawozdania;
                KodSystemowy = xmlContentInfo.KodSystemowy;
                NazwaSchemy = xmlContentInfo.NazwaSchemy;
                WersjaSchemy = xmlContentInfo.WersjaSchemy;
            }
        }
        #endregion //Class constructors

        #region KodSprawozdania
        private string kodSprawozdania;
        public string KodSprawozdania
        {
            get { return kodSprawozdania; }
            set
            {
                // string.Compare treats two nulls as equal but null and an empty string as
                // different, so assigning "" to an unset value stores it and raises the event. The
                // comparison is culture-sensitive, so a new string that compares equal to the
                // stored one under the current culture is not stored at all.
                if (string.Compare(kodSprawozdania, value) == 0) return;
                kodSprawozdania = value;
                NotifyPropertyChanged("KodSprawozdania");
            }
        }
        #endregion //KodSprawozdania

        #region KodSystemowy
        private string kodSystemowy;
        public string KodSystemowy
        {
            get { return kodSystemowy; }
            set
            {
                if (string.Compare(kodSystemowy, value) == 0) return;
                kodSystemowy = value;
                NotifyPropertyChanged("KodSystemowy");
            }
        }
        #endregion //KodSystemowy

        #region NazwaSchemy
        private string nazwaSchemy;
        public string NazwaSchemy
        {
            get { return nazwaSchemy; }
            set
            {
                if (string.Compare(nazwaSchemy, value) == 0) return;
                nazwaSchemy = value;
                NotifyPropertyChanged("NazwaSchemy");
            }
        }
        #endregion //NazwaSchemy

        #region PrzestrzenNazw
        private string przestrzenNazw;
        public string PrzestrzenNazw
        {
            get { return przestrzenNazw; }
            set
            {
                if (string.Compare(przestrzenNazw, value) == 0) return;
                przestrzenNazw = value;
                NotifyPropertyChanged("PrzestrzenNazw");
            }
        }
        #endregion //PrzestrzenNazw

        #region WariantSprawozdania
        private int wariantSprawozdania;
        public int WariantSprawozdania
        {
            get { return wariantSprawozdania; }
            set
            {
                // The integer variant is compared directly, so assigning the same number again
                // neither stores nor notifies.
                if (wariantSprawozdania == value) return;
                wariantSprawozdania = value;
                NotifyPropertyChanged("WariantSprawozdania");
            }
        }
        #endregion //WariantSprawozdania

        #region WersjaSchemy
        private string wersjaSchemy;
        public string WersjaSchemy
        {
            get { return wersjaSchemy; }
            set
            {
                if (string.Compare(wersjaSchemy, value) == 0) return;
                wersjaSchemy = value;
                NotifyPropertyChanged("WersjaSchemy");
            }
        }
        #endregion //WersjaSchemy
    }
}

/*
 * Shows a declaration receipt PDF in an embedded browser control and lets the user open the
 * receipt's web address outside the window. The constructor reads both the receipt address and the
 * ministry page address from settings, choosing them by declaration type. For E_DEKLARACJA it also
 * inserts the version into the address template. On load, the window passes its browser control to
 * PodgladUpo. Both link handlers start the stored receipt address through the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using BazaKontrahentowProject.Enums;
using StatusOperacji;
using WzoryDrukowUstawienia;
using System.Windows.Navigation;
using ClassExtensionProject;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoUpo.xaml
    /// </summary>
    public partial class OknoUpoAcrobat : Window, IDisposable
    {
        #region notify property changed
#pragma warning disable 67
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private string _wersjaUpo;
        /// <summary>
        /// Unlike the two properties below, this setter raises no change notification.
        /// </summary>
        public string WersjaUpo { get { return _wersjaUpo; } set { _wersjaUpo = value; } }
        private string _adresUpo;
        public string AdresUpo
        {
            get
            {
                return _adresUpo;
            }
            set
            {
                // The event is raised only when the value actually changes, so assigning the same
                // string raises nothing.
                if (value != _adresUpo)
                {
                    _adresUpo = value;
                    OnPropertyChanged(MembersOf<OknoUpoAcrobat>.GetName(p => p.AdresUpo));
                }
            }
        }

        private string _stronaMinisterstwa;
        public string StronaMinisterstwa
        {
            get
            {
                return _stronaMinisterstwa;
            }
            set
            {
                if (value != _stronaMinisterstwa)
                {
                    _stronaMinisterstwa = value;
                    OnPropertyChanged(MembersOf<OknoUpoAcrobat>.GetName(p => p.StronaMinisterstwa));
                }
            }
        }
        private readonly DeclarationType _rodzajDeklaracji;

        public OknoUpoAcrobat(string wersjaUpo, DeclarationType rodzajDeklaracji)
        {
            InitializeComponent();

            _rodzajDeklaracji = rodzajDeklaracji;
            WersjaUpo = wersjaUpo;

            // Any declaration type other than these two leaves AdresUpo and StronaMinisterstwa
            // unset.
            if (_rodzajDeklaracji == DeclarationType.E_DEKLARACJA)
            {
              // string.Format places wersjaUpo into the template's placeholders, so each version
              // gets its own address.
              AdresUpo = string.Format(Ustawienia.AdresUpoPdf, wersjaUpo);
              StronaMinisterstwa = Ustawienia.AdresMinisterstwoFinansow;
            }
            else if (_rodzajDeklaracji == DeclarationType.JPK)
            {
              AdresUpo = Ustawienia.AdresUpoPdfJPK;
              StronaMinisterstwa = Ustawienia.AdresMinisterstwoFinansowJPK;
            }
        }

        #region implementacja IDisposable
        public void Dispose()
        {
            
        }
        #endregion

        #region obslugaBrowser
        /// <summary>
        /// The branch mirrors the constructor, except that every non-JPK type goes to WyswietlUpo
        /// along with the stored version.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The receipt PDF is shown from the local cache, downloaded there first when missing.
            if (_rodzajDeklaracji == DeclarationType.JPK)
                PodgladUpo.WyswietlUpoJpk(WebBrowserUpoPdf);
            else
                PodgladUpo.WyswietlUpo(WersjaUpo, WebBrowserUpoPdf);
        }

        private void Hiperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // This starts AdresUpo rather than the hyperlink's own target, passing it to the
            // system's default handler.
            Process.Start(new ProcessStartInfo(AdresUpo));
            e.Handled = true;
        }

        private void hpUrlUpo_Click(object sender, RoutedEventArgs e)
        {
            // A click does the same thing as the hyperlink's navigation request, so both open the
            // same address.
            Process.Start(new ProcessStartInfo(AdresUpo));
            e.Handled = true;
        }
        #endregion
    }
}

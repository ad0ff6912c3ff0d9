/*
 * Runs the dialog that takes the user through signing and sending a declaration, one tab step at a
 * time. The constructor stores its dependencies, works out from the package's main form whether
 * more than one authorization method is allowed, and fills the signer fields from the document. On
 * load, the tab headers are hidden, so only code moves between steps; an already signed document
 * opens straight on step 6. Each step change sets the header text and, for some steps, loads pages
 * into web browsers: the saved declaration XML, or the authorization help pages, which are
 * refreshed from the web service or taken from the local Help folder.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Interfaces;
using DrukProject.Entities.Package;
using IxraVo.JPK.Classes;
using IxraVo.Klasy;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using StatusOperacji;
using KonfiguracjaUzytkownikaProjekt;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using WPFMessages;
using WpfHelper;
using WzoryDrukowUstawienia;

namespace IxraVo.Okna
{
    /// <summary>
    ///  Okno umożliwiające wysyłkę deklaracji do MF
    /// </summary>
    public partial class OknoPodpis : IDisposable, INotifyPropertyChanged
    {
        #region CTOR

        /// <summary>
        /// Konstruktor okna umożliwiającego wysyłkę deklaracji do MF
        /// </summary>
        /// <param name="dokument">Dokument</param>
        /// <param name="package">Pakiet deklaracji</param>
        /// <param name="upoProvider">Provider wiadomości zwrotnej o przyjęciu deklaracji</param>
        /// <param name="aplikacjaJestKomercyjna">Czy aplikacja jest produkcją komercyjną</param>
        /// <param name="packageFormsManipulator">Interfejs do manipulacji formularzami pakietu</param>
        /// <param name="wsHelper">Obsługa usług sieciowych</param>
        /// <param name="ustawieniaEDeklaracje">Ustawienia e-Deklaracji</param>
        /// <param name="applicationInfo">Informacje o aplikacji</param>
        public OknoPodpis(Dokument dokument, Package package, IUpoProvider upoProvider, bool aplikacjaJestKomercyjna, IPackageFormsManipulator packageFormsManipulator, IWsHelper wsHelper, UstawieniaEDeklaracje ustawieniaEDeklaracje, ApplicationInfo applicationInfo)
        {
            // InitializeComponent must run first because both calls at the end use controls. The
            // checks must follow the field assignments because they read _package,
            // _aplikacjaJestKomercyjna and _applicationInfo.
            InitializeComponent();
            _upoProvider = upoProvider;
            _wsHelper = wsHelper;
            Dokument = dokument;
            _package = package;
            _aplikacjaJestKomercyjna = aplikacjaJestKomercyjna;
            _packageFormsManipulator = packageFormsManipulator;
            _ustawieniaEDeklaracje = ustawieniaEDeklaracje;
            _applicationInfo = applicationInfo;
            SprawdzDostepnoscPrzyciskuPodpisz();
            WypelnijPola();
        }

        #endregion

        #region Metody

        /// <summary>
        /// Wypełnia pola danymi z dokumentu.
        /// </summary>
        private void WypelnijPola()
        {
            // With no birth date in the document, the box stays editable so the user can type one
            // in. Otherwise the stored date is shown and locked.
            if (Dokument.DataUrodzenia1 == null)
            {
                textBoxBirthdayDate.IsEnabled = true;
            }
            else
            {
                var date = Dokument.DataUrodzenia1.Value;
                // The dashes are literal in this format, so a fifth of March of a year shows as
                // 05-03 followed by the four-digit year.
                textBoxBirthdayDate.Text = date.ToString("dd-MM-yyyy");
                textBoxBirthdayDate.IsEnabled = false;
            }
            textBoxImiePierwsze1.Text = Dokument.ImiePierwsze1;
            // The surname box is editable only when the document has no surname, or only
            // whitespace.
            textBoxNazwisko1.IsEnabled = string.IsNullOrWhiteSpace(Dokument.Nazwisko1);
        }

        /// <summary>
        /// Implementacja IDisposable.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Event onLoaded.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Parametry zdarzenia.</param>
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedParameter.Local
        private void OknoPodpisLoaded(object sender, RoutedEventArgs e)
        {
            // Reading Owner.Icon needs an owner window set before the dialog loads. Without one
            // this line throws.
            Icon = Owner.Icon;
            // Steps are hidden tab items, so the user cannot click between them. Only code that
            // sets SelectedItem changes the step.
            StworzStyleDlaTabControlKrokiWysylki();

            CzyPokazacPrzyciskWysylki = true;

            CzyPokazacPrzyciskZamknij = true;

            // Selecting step 6 runs the selection handler, which calls SchowajPrzycisk to pick
            // texts based on the send state.
            if (Dokument.Podpisano)
            {
                TabControlKrokiWysylki.SelectedItem = TabKrok6;
            }
        }

        #region CzyMetodaPodpisowaniaAutoryzowana

        /// <summary>
        /// Czy istnieje więcej niż jedna forma autoryzacji.
        /// </summary>
        private void SprawdzDostepnoscPrzyciskuPodpisz()
        {
            var package = _package;
            if (package != null)
            {
                {
                    // The print definition of the package's main form is loaded so that its
                    // allowed authorization methods can be read.
                    var form = package.GetMainForm();

                    // The cast assumes DrukPobierz returns an OtwartyDruk. Any other type throws
                    // InvalidCastException here.
                    var otwartyDruk = (OtwartyDruk)new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(_package, null, _aplikacjaJestKomercyjna, true, _applicationInfo).DrukPobierz(form.Id);
                    MetodaAutoryzacjiEDeklaracjeKopia = otwartyDruk.Druk.EDeklaracje.MetodaAutoryzacji;
                }

                // _encryption is created only when a package exists. With a null package it is
                // left unset.
                _encryption = new Encryption();

                var liczbaMetodAutoryzacji = 0;

                foreach (SignType signType in Enum.GetValues(typeof(SignType)))
                {
                    // Counts each SignType flag set in the copied methods, skipping NONE. For
                    // example, two allowed methods give a count of 2, so
                    // MultipleAuthorizationMethods becomes true, while one method gives false.
                    if (!MetodaAutoryzacjiEDeklaracjeKopia.HasFlag(signType) || signType == SignType.NONE)
                        continue;

                    liczbaMetodAutoryzacji++;
                }

                MultipleAuthorizationMethods = liczbaMetodAutoryzacji > 1;
            }

            else
            {
                // With no package, MetodaAutoryzacjiEDeklaracjeKopia is not read from any form and
                // keeps whatever value it already had.
                MultipleAuthorizationMethods = false;
            }
        }

        #endregion

        /// <summary>
        /// Stwórz styl dla TabControlKrokiWysylki.
        /// </summary>
        private void StworzStyleDlaTabControlKrokiWysylki()
        {
            var styleTabItemHeader = new Style();
            // The style collapses every TabItem container, which hides the header strip. The
            // selected item's content is still shown.
            styleTabItemHeader.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed));
            TabControlKrokiWysylki.ItemContainerStyle = styleTabItemHeader;
        }

        /// <summary>
        /// Zmiana wybranego obiektu listy zakładek.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Parametry zdarzenia.</param>
        private void TabControlKrokiWysylkiSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var sel = TabControlKrokiWysylki.SelectedItem as TabItem;

            // Selection can become empty, and then the help keyword is cleared instead of taken
            // from a tab.
            if (sel == null)
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, null);
                return;
            }

            if (sel.Name == TabKrok1.Name)
            {
                KrokNaglowek = Strona1Naglowek;
            }
            else if (sel.Name == TabKrok2.Name)
            {
                KrokNaglowek = Strona2Naglowek;
                // The path is the declarations folder, then a subfolder named after the document
                // Uid, then an XML file name built from the Uid. Navigate ignores it unless it
                // forms an absolute address.
                var sciezkaDoPlikuXml = Narzedzia.TworzSciezke(_ustawieniaEDeklaracje.GetDeclarationsPath(), Dokument.Uid, PrefiksyXML.GeneratePrefix(Dokument.Uid, DeclarationServicePrefix.ExtensionXml));
                Navigate(webBrowserDeklaracjaXml, sciezkaDoPlikuXml);
            }
            else if (sel.Name == TabKrok3.Name)
            {
                KrokNaglowek = Strona3Naglowek;
            }
            else if (sel.Name == TabKrok4DaneAutoryzacyjne.Name)
            {
                KrokNaglowek = Strona4Naglowek;
                // The authorization pages are rebuilt each time this step is shown, so a
                // connection that comes back later gets the online pages.
                AktualizujStroneDanychAutoryzacujacych();
            }
            else if (sel.Name == TabKrok4PodpisElektroniczny.Name)
            {
                // Both signing-method steps share the step 4 header with the authorization-data
                // step.
                KrokNaglowek = Strona4Naglowek;
            }
            else if (sel.Name == TabKrok4ProfilZaufany.Name)
            {
                KrokNaglowek = Strona4Naglowek;
            }
            else if (sel.Name == TabKrok5.Name)
            {
                KrokNaglowek = Strona5Naglowek;
            }
            else if (sel.Name == TabKrok6.Name)
            {
                // Step 6 gets its header from SchowajPrzycisk, together with the texts for the
                // send button.
                SchowajPrzycisk();
            }
            else if (sel.Name == TabKrok7.Name)
            {
                KrokNaglowek = Strona7Naglowek;
            }

            // F1 help follows the selected step through the keyword attached to its tab.
            WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(sel));
        }

        /// <summary>
        /// Ustawia teksty nagłówka i przycisku wysyłki zależnie od stanu wysyłki dokumentu.
        /// </summary>
        private void SchowajPrzycisk()
        {
            // Three outcomes are possible. With no reference number the document counts as not yet
            // sent. With a reference number and status 200 or 102, the texts offer a status check.
            // Any other status, for example 400, gets the resend texts under the Xsd2 header.
            if (!string.IsNullOrWhiteSpace(Dokument.NrReferencyjny))
            {
                var httpStatusCode = (HttpStatusCode)Dokument.KodStatusu;
                if (!(httpStatusCode == HttpStatusCode.OK || httpStatusCode == (HttpStatusCode)102))
                {
                    KrokNaglowek = Strona7Xsd2Naglowek;
                    TextBlockWyslijTekst = Strona7OdpowiedzWyslij2;
                    ButtonWyslijTekst = ButtonPodpiszWyslij3;
                }
                else
                {
                    KrokNaglowek = Strona7SprawdzenieNaglowek;
                    TextBlockWyslijTekst = Strona7SprawdzenieWyslij1;
                    ButtonWyslijTekst = ButtonPodpiszWyslij2;
                }
            }
            else
            {
                KrokNaglowek = Strona7Naglowek;
                TextBlockWyslijTekst = Strona7Wyslij1;
                ButtonWyslijTekst = ButtonPodpiszWyslij1;
            }
        }

        /// <summary>
        /// Aktualizuj stronę danych autoryzacujących.
        /// </summary>
        private void AktualizujStroneDanychAutoryzacujacych()
        {
            string sciezka;
            // The reachability check against the technical help link decides whether the
            // downloaded HTML pages or the bundled local help are shown.
            if (ConnectionChecker.Instance.CheckConnection(Ustawienia.LinkPomocTechniczna).Success)
            {
                AktualizujInfoDaneAutoryzujace();
                sciezka = Path.Combine(Ustawienia.KatalogEDeklaracjeHtml, PrefiksyXML.GeneratePrefix(null, DeclarationServicePrefix.Info));
                NavigateToFormat(WebBrowerDaneAutoryzujaceInfo, sciezka);
                NavigateToFormat(WebBrowerDaneAutoryzujaceTabelka, Path.Combine(Ustawienia.KatalogEDeklaracjeHtml, PrefiksyXML.GeneratePrefix(null, DeclarationServicePrefix.Table)));
                // Returning here keeps the offline fallback below from replacing the pages just
                // loaded.
                return;
            }

            // Offline, both browsers show the same local file from the Help folder next to the
            // executable.
            sciezka = Path.Combine(System.Windows.Forms.Application.StartupPath, "Help", PrefiksyXML.GeneratePrefix(null, DeclarationServicePrefix.Info, FileExtension.Html));
            NavigateToFormat(WebBrowerDaneAutoryzujaceInfo, sciezka);
            NavigateToFormat(WebBrowerDaneAutoryzujaceTabelka, sciezka);
        }

        /// <summary>
        /// Aktualizuj info dane autoryzujace.
        /// </summary>
        private void AktualizujInfoDaneAutoryzujace()
        {
            // The service call fills Status, AdresyPlików and DataAktualizacji, which the checks
            // below read. Any failed check ends the update without touching local files.
            _wsHelper.AktualizujInfoDaneAutoryzujace();
            if (!_wsHelper.Status)
                return;

            if (_wsHelper.AdresyPlików == null)
                return;

            DateTime? data = _wsHelper.DataAktualizacji;
            if (!data.HasValue)
                return;

            var dataAktualizacji = _ustawieniaEDeklaracje.DataAktualizacjiPlikowHtmlDaneAutoryzujace;
            // Files are downloaded only when the server date is later than the stored one. An
            // equal or earlier date returns here.
            if (!(data > dataAktualizacji))
                return;

            // The first address goes to the signing help file and the second to the step 5 info
            // file. The list must therefore hold at least two entries, and a null entry counts as
            // a failed download.
            var status = _wsHelper.AdresyPlików[0] != null
                ? IxraVo.Klasy.Narzedzia.PobierzPlik(_wsHelper.AdresyPlików[0], Ustawienia.FileHelpSign)
                : new Status(false);

            var statusInfo = _wsHelper.AdresyPlików[1] != null
                ? IxraVo.Klasy.Narzedzia.PobierzPlik(_wsHelper.AdresyPlików[1], Strona5InfoPath)
                : new Status(false);

            // The stored date moves forward only when both downloads succeed, so a partial failure
            // is retried on the next visit to the step.
            if (status.Success && statusInfo.Success)
            {
                _ustawieniaEDeklaracje.DataAktualizacjiPlikowHtmlDaneAutoryzujace = _wsHelper.DataAktualizacji.Value;
            }
        }

        /// <summary>
        /// Nawiguje do danej strony wyświetla komunikat w razie wyjątku.
        /// </summary>
        /// <param name="browserPodgladu">Przeglądarka internetowa.</param>
        /// <param name="adres">Adres.</param>
        private void Navigate(System.Windows.Controls.WebBrowser browserPodgladu, string adres)
        {
            try
            {
                // The Uri is created only for an absolute address. Any exception
                // from building the Uri or navigating is shown as an error and not passed on.
                if (Uri.TryCreate(adres, UriKind.Absolute, out _))
                {
                    var uriPodgladu = new Uri(adres);
                    browserPodgladu.Navigate(uriPodgladu);
                }
            }
            catch (Exception ex)
            {
                Error.Show(IxraVo.Properties.Resources.ErrorNavigatePageInConnection, ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Nawiguje stronę do danego adresu
        /// </summary>
        /// <param name="browserPodgladu">WebBrowsera</param>
        /// <param name="adres">adres</param>
        private void NavigateToFormat(System.Windows.Controls.WebBrowser browserPodgladu, string adres)
        {
            // This works like Navigate, but the error message also includes the address that could
            // not be opened, which helps with bad local paths.
            try
            {
                if (Uri.TryCreate(adres, UriKind.Absolute, out _))
                {
                    var uriPodgladu = new Uri(adres);
                    browserPodgladu.Navigate(uriPodgladu);
                }
            }
            catch (Exception ex)
            {
                Error.Show($"{IxraVo.Properties.Resources.Error} {IxraVo.Properties.Resources.UnableToStartBrowserWithPath} {adres}", ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Nawiguje stronę do danego adresu
        /// </summary>
        /// <param name="browserPodgladu">WebBrowsera</param>
        /// <param name="adres">adres</param>
        private void GoTo(System.Windows.Controls.WebBrowser browserPodgladu, string adres)
        {
            // This works like Navigate and shows the same connection error message, so a failure
            // never leaves the method.
            try
            {
                if (Uri.TryCreate(adres, UriKind.Absolute, out _))
                {
                    var uriPodgladu = new Uri(adres);
                    browserPodgladu.Navigate(uriPodgladu);
                }
            }
            catch (Exception ex)
            {
                Error.Show(IxraVo.Properties.Resources.ErrorNavigatePageInConnection, ex.ErrorInfo(), this);
            }
        }
        #endregion
    }
}

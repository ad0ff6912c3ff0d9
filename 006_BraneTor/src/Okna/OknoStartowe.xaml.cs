/*
 * Runs the start screen: when shown, it displays licence notices based on activation data and
 * fills three content areas (recently opened prints, main categories, recent changes). Each area
 * first shows an animated progress GIF. BackgroundWorker instances then load the data, the last
 * two through a web service client. Each area ends up holding a list control, or is emptied when
 * data is missing, failed or empty. Pokaz stores the main window reference that the click handlers
 * rely on, so it must run before they can act; the other handlers open links through
 * ConnectionChecker.
 */
using BraneTor.Properties;
using Nordazo.InternetConnection;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using System.ComponentModel;
using StatusOperacji;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoStartowe.xaml
    /// </summary>
    public partial class OknoStartowe : UserControl
    {
        /// <summary>
        /// Web service client taken from the proxy singleton in Pokaz and read inside the DoWork
        /// lambdas of the category and recent-changes workers.
        /// </summary>
        WzoryDrukowWebService.DrukiWebService.NordazoDrukiPortTypeClient wyswietlajaceDaneZBazyWebService;
        /// <summary>
        /// Set only by Pokaz; until then it is null and the click handlers that use it do nothing.
        /// </summary>
        OknoGlowneAplikacja oknoGlowne;

        public OknoStartowe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When aktywacjaAplikacjiInfo is null, neither licence notice is touched and both keep
        /// whatever visibility the markup gives them.
        /// </summary>
        public void Pokaz(OknoGlowneAplikacja oknoGlowne, Nordazo.AktywacjaAplikacji.AktywacjaWebService.AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo)
        {
            this.oknoGlowne = oknoGlowne;

            if (aktywacjaAplikacjiInfo != null)
            {
                // A commercial active licence shows only the commercial badge; otherwise both the
                // activation link and the non-commercial panel are shown.
                if (aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                {
                    obrazekInformacjaLicencjaKomercyjna.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    textBlockActivateLicense.Visibility = System.Windows.Visibility.Visible;
                    gridInformacjaLicencjaWersjaNiekomercyjna.Visibility = System.Windows.Visibility.Visible;
                }
            }

            Visibility = System.Windows.Visibility.Visible;

            // The spinner goes in before any worker starts, so each area shows progress until its
            // handler replaces or clears the content.
            this.UstawGifPostepuDoContentPresentera(OstatnioOtwarteContentPresenter);
            this.UstawGifPostepuDoContentPresentera(OstatnieZmianyContentPresenter);
            this.UstawGifPostepuDoContentPresentera(PodzialTematycznyContentPresenter);

            //Ostatnio otwarte druki
            try
            {
                // This worker loads nothing on the background thread; it only posts
                // DokonczLadowanieOstatnieOtwarteDruki to the dispatcher, so the list control is
                // built on the UI thread.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (object sender, DoWorkEventArgs args) =>
                {
                    Dispatcher.BeginInvoke(new ThreadStart(this.DokonczLadowanieOstatnieOtwarteDruki), new object[0]);
                };
                bgWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
                {
                    // DoWork does nothing but BeginInvoke, so an error here means posting to the
                    // dispatcher failed.
                    if (args.Error != null)
                    {
                        OstatnioOtwarteContentPresenter.Content = null;
                    }
                };
                bgWorker.RunWorkerAsync();
            }
            catch
            {
                OstatnioOtwarteContentPresenter.Content = null;
            }

            // Assigned after the first worker starts but before the next two start; their lambdas
            // read the field when DoWork runs, so they see this client.
            wyswietlajaceDaneZBazyWebService = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient();

            //Spis treści
            try
            {
                BackgroundWorker bgWorker = new BackgroundWorker();
                // Required because DoWork calls ReportProgress, which throws
                // InvalidOperationException on a worker that does not report progress.
                bgWorker.WorkerReportsProgress = true;
                bgWorker.DoWork += (object sender, DoWorkEventArgs args) =>
                {
                    WzoryDrukowWebService.DrukiWebService.KomunikatListaDzialowGlownych listaDzialowGlownych = null;

                    // A failed call is swallowed so that null is reported and the handler below
                    // empties the area instead of leaving the spinner.
                    try
                    {
                        listaDzialowGlownych = wyswietlajaceDaneZBazyWebService.ListaDzialowGlownych();
                    }
                    catch
                    {
                    }

                    (sender as BackgroundWorker).ReportProgress(100, listaDzialowGlownych);
                };
                bgWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
                {
                    if (args.Error != null)
                    {
                        OstatnieZmianyContentPresenter.Content = null;
                    }
                };
                bgWorker.ProgressChanged += (object sender, ProgressChangedEventArgs args) =>
                {
                    // DoWork reports only 100, so this branch runs once per load with the call
                    // result in UserState.
                    if (args.ProgressPercentage == 100)
                    {
                        WzoryDrukowWebService.DrukiWebService.KomunikatListaDzialowGlownych listaDzialowGlownych = args.UserState as WzoryDrukowWebService.DrukiWebService.KomunikatListaDzialowGlownych;
                        if (listaDzialowGlownych != null)
                        {
                            if (listaDzialowGlownych.Status)
                            {
                                // An empty category list falls through to the clearing code below,
                                // the same as a null message or a false Status.
                                if (listaDzialowGlownych.ListaDzialowGlownych.Any())
                                {
                                    BraneTor.Kontrolki.PoleListaKategorii poleListaKategorii = new Kontrolki.PoleListaKategorii();
                                    poleListaKategorii.ListaKategorii = listaDzialowGlownych.ListaDzialowGlownych;

                                    // Stops the spinner's animation on the Image still in the
                                    // presenter before it is replaced.
                                    this.UstawPrzezroczystyGifDoContentPresentera(PodzialTematycznyContentPresenter);
                                    PodzialTematycznyContentPresenter.Content = poleListaKategorii;
                                    // Returning skips the fallback below, which would otherwise
                                    // empty the area just filled.
                                    return;
                                }
                            }
                        }

                        // Fallback for null, unsuccessful or empty results: stop the spinner and
                        // leave the area blank.
                        this.UstawPrzezroczystyGifDoContentPresentera(PodzialTematycznyContentPresenter);
                        PodzialTematycznyContentPresenter.Content = null;
                    }
                };
                bgWorker.RunWorkerAsync();
            }
            catch
            {
                PodzialTematycznyContentPresenter.Content = null;
            }

            //Ostatnie zmiany
            try
            {
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.DoWork += (object sender, DoWorkEventArgs args) =>
                {
                    WzoryDrukowWebService.DrukiWebService.KomunikatOstatnieZmianyDruki komunikat = null;

                    try
                    {
                        // The number of recent changes requested comes from the program settings.
                        komunikat = wyswietlajaceDaneZBazyWebService.DrukiOstatnieZmiany(UstawieniaProgram.LiczbaOstatnichZmianBazaDruki);
                    }
                    catch
                    {
                    }

                    (sender as BackgroundWorker).ReportProgress(100, komunikat);
                };
                bgWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
                {
                    if (args.Error != null)
                    {
                        OstatnieZmianyContentPresenter.Content = null;
                    }
                };
                bgWorker.ProgressChanged += (object sender, ProgressChangedEventArgs args) =>
                {
                    if (args.ProgressPercentage == 100)
                    {
                        WzoryDrukowWebService.DrukiWebService.KomunikatOstatnieZmianyDruki komunikat = args.UserState as WzoryDrukowWebService.DrukiWebService.KomunikatOstatnieZmianyDruki;

                        if (komunikat != null)
                        {
                            if (komunikat.Status)
                            {
                                // As with categories, a successful but empty list falls through to
                                // clearing the area.
                                if (komunikat.ListaDrukow.Any())
                                {
                                    BraneTor.Kontrolki.PoleListaDrukow poleListaDrukow = new Kontrolki.PoleListaDrukow();
                                    poleListaDrukow.ListaDrukow = komunikat.ListaDrukow;
                                    this.UstawPrzezroczystyGifDoContentPresentera(OstatnieZmianyContentPresenter);
                                    this.OstatnieZmianyContentPresenter.Content = poleListaDrukow;
                                    return;
                                }
                            }
                        }

                        this.UstawPrzezroczystyGifDoContentPresentera(OstatnieZmianyContentPresenter);
                        this.OstatnieZmianyContentPresenter.Content = null;
                    }
                };
                bgWorker.RunWorkerAsync();
            }
            catch
            {
                OstatnieZmianyContentPresenter.Content = null;
            }
        }

        /// <summary>
        /// Reloads the recently opened list: the spinner shows at once and the rebuild is queued on
        /// the dispatcher, so it runs after the current UI work.
        /// </summary>
        internal void OdswiezOstatnioOtwarteDruki()
        {
            this.UstawGifPostepuDoContentPresentera(OstatnioOtwarteContentPresenter);
            Dispatcher.BeginInvoke(new ThreadStart(this.DokonczLadowanieOstatnieOtwarteDruki), new object[0]);
        }

        void DokonczLadowanieOstatnieOtwarteDruki()
        {
            this.OstatnioOtwarteDruki();
        }

        /// <summary>
        /// Loads the GIF from a relative URI in the resources and animates it through
        /// WpfAnimatedGif; Stretch.None keeps its natural size.
        /// </summary>
        void UstawGifPostepuDoContentPresentera(ContentPresenter contentPresenter)
        {
            Image image = new Image() { Stretch = Stretch.None };
            BitmapImage src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri(Properties.Resources.ProgressGif, UriKind.Relative);
            src.EndInit();
            WpfAnimatedGif.ImageBehavior.SetAnimatedSource(image, src);

            contentPresenter.Content = image;
        }

        /// <summary>
        /// Safe to call on a null presenter or on one holding non-Image content; it only clears the
        /// animated source, and the caller sets the new content.
        /// </summary>
        void UstawPrzezroczystyGifDoContentPresentera(ContentPresenter contentPresenter)
        {
            if (contentPresenter != null)
            {
                if (contentPresenter.Content != null)
                {
                    Image image = contentPresenter.Content as Image;
                    if (image != null)
                    {
                        WpfAnimatedGif.ImageBehavior.SetAnimatedSource(image, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the control with the main window reference, fills it, then stops the spinner and
        /// puts the control in place of it.
        /// </summary>
        void OstatnioOtwarteDruki()
        {
            BraneTor.Kontrolki.PoleOstatnioOtwarteDruki poleOstatnioOtwarteDruki = new Kontrolki.PoleOstatnioOtwarteDruki(oknoGlowne);
            poleOstatnioOtwarteDruki.Wypelnij();

            this.UstawPrzezroczystyGifDoContentPresentera(OstatnioOtwarteContentPresenter);
            OstatnioOtwarteContentPresenter.Content = poleOstatnioOtwarteDruki;
        }

        /// <summary>
        /// Exceptions from hiding the control are swallowed, so the caller never sees them.
        /// </summary>
        public void Schowaj()
        {
            try
            {
                Visibility = System.Windows.Visibility.Collapsed;
            }
            catch
            {
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops it from routing further up the element tree.
            e.Handled = true;
            ConnectionChecker.Instance.OpenLinkAddress(WzoryDrukowUstawienia.Ustawienia.LinkBraneTor);
        }


        /// <summary>
        /// Does the same as OtworzLokalnie_Click: both open a package the default way through the
        /// main window.
        /// </summary>
        private void OtworzPaczke_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (oknoGlowne != null)
            {
                oknoGlowne.OtworzPakietDomyslnie();
            }
        }

        private void OtworzLokalnie_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (oknoGlowne != null)
            {
                oknoGlowne.OtworzPakietDomyslnie();
            }
        }

        private void zapiszNaChmurze_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (oknoGlowne != null)
            {
                // Passes null and false straight through; what they select is decided in the main
                // window.
                oknoGlowne.PackageOpenFromCloud(null, false);
            }
        }

        /// <summary>
        /// Opens the link only when the sender is a Hyperlink with a NavigateUri; the event is
        /// marked handled either way, so WPF does not navigate on its own.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            if (hyperlink != null)
            {
                if (hyperlink.NavigateUri != null)
                {
                    ConnectionChecker.Instance.OpenLinkAddress(hyperlink.NavigateUri.ToString());
                }
            }
            e.Handled = true;
        }

        private void linkStronaDruki_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            e.Handled = true;
            ConnectionChecker.Instance.OpenLinkAddress(WzoryDrukowUstawienia.Ustawienia.LinkBraneTor);
        }

        /// <summary>
        /// Despite its name this handles a routed click, not RequestNavigate, and always opens the
        /// same configured link.
        /// </summary>
        private void Hyperlink_RequestNavigate_1(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkSprawozdaniaFinansoweNordazo);
        }

        /// <summary>
        /// Unlike the other handlers this one leaves Handled unset, so the click keeps routing
        /// after the activation call.
        /// </summary>
        private void linkActivateLicense_Click(object sender, RoutedEventArgs e)
        {
            if (oknoGlowne != null)
            {
                oknoGlowne.ActivateCommercialLicense();
            }
        }

        private void sprawozdaniaFinansowe_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkPomocSprawozdanieFinansowe);
        }

        private void pomocTechnicznaButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ConnectionChecker.Instance.OpenLinkAddress(WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna);
        }
    }
}

/*
 * Handles the main window's menu items, toolbar buttons and keyboard commands. Most handlers pass
 * straight on to methods the window defines elsewhere: opening and saving packages, going to a
 * page, opening links and clearing cached data. An update check flows from
 * OnCheckForUpdateFinished to ProgramAktualizacja, which first checks that the update server
 * answers and only then opens a modal update window. Zoom buttons and the Ctrl plus and minus keys
 * move zoomSlider by its LargeChange, and the slider's change handler then stores the new value in
 * the settings. Several handlers read shared window state: AktualnyDruk, zoomSlider and
 * _packageCloudInfo.
 */
#region Using

using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using ApplicationUpdateChecker.Entities;
using ConfigurableProxy;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Helpers;
using BraneTorSharedResources.Properties;
using DrukProject.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.InternetConnection;
using WzoryDrukowMechanizmy;
using Window = System.Windows.Window;

#endregion

namespace BraneTor.Okna
{
    /// <summary>
    /// Logique d'interaction pour OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : IPackageFormReloader, IPackageStoreDeclarationId, IPackageFormsProvider, IAktualizacjaCheckWindow, IActivationProcessWatcher
    {
        #region Methods

        #region CheckForUpdate

        /// <summary>
        /// Метод, выполняющийся по завершении проверки
        /// обновления программы.
        /// </summary>
        /// <param name="versionInfo">Информация о версии с сервера.</param>
        public void OnCheckForUpdateFinished(AktualizacjaInfo versionInfo)
        {
            // A missing result or a result flagged as an error ends the check quietly, without any
            // message to the user.
            if (versionInfo == null || versionInfo.JestBlad)
                return;

            var adresPliku = versionInfo.Sciezka;
            // A result with an empty download path is also dropped, even if it reports a newer
            // version.
            if (adresPliku == null || string.IsNullOrEmpty(adresPliku.ToString()))
                return;

            if (versionInfo.NumerWersji != null)
            {
                var compareResult = versionInfo.NumerWersji.CompareTo(Assembly.GetExecutingAssembly().GetName().Version);
                if (compareResult > 0)
                {
                    ProgramAktualizacja();
                }
            }
        }

        /// <summary>
        /// Powoduje, że pojawia się okno aktualizacji.
        /// </summary>
        public void ProgramAktualizacja()
        {
            // The connection check runs every time, including when the user starts the update from
            // the menu, so an unreachable server ends the call without showing a window.
            if (AktualizacjaNiedostepna())
                return;

            var url = new Uri(UstawieniaProgram.AdresAktualizacji());

            // The proxy credentials for the update address are set before the update window is
            // created, so the window's own requests go through the configured proxy.
            ProxyHelper.Instance.SetupAddressAuthentication(url);

            // The update window receives the database version reported by _databaseUpdater. It is
            // shown modally with this window as owner and is disposed once it closes.
            var aktualnyStan = new OknoAktualizacjaAplikacji(_databaseUpdater.DatabaseVersion);
            try
            {
                aktualnyStan.Owner = this;
                aktualnyStan.ShowDialog();
            }
            finally
            {
                if (aktualnyStan != null)
                    ((IDisposable)aktualnyStan).Dispose();
            }
        }

        #endregion

        #region Zoom Slider

        private void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The zoom is saved to the user settings only while a print is loaded. Slider changes
            // with no print loaded are not stored.
            if (AktualnyDruk != null)
                Settings.Default.Zoom = e.NewValue;
        }

        private void ZoomInPreset_OnClick(object sender, RoutedEventArgs e)
        {
            this.PowieksjZoom();
        }

        private void ZoomPreset_OnClick(object sender, RoutedEventArgs e)
        {
            this.Pomniejsz();
        }

        #endregion

        #region Wybor Formularza

        /// <summary>
        /// Nazwa opcji "Otwórz".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileOpenClick(object sender, RoutedEventArgs e)
        {
            // The menu item and the Open command (Open_OnCommandExcuted) both call the same
            // method.
            OtworzPakietDomyslnie();
        }

        private void FileSaveClick(object sender, RoutedEventArgs e)
        {
            // Save passes the third flag only when _packageCloudInfo is set. Save As always passes false
            // there, with the second flag true.
            ZapiszPakiet(false, false, _packageCloudInfo != null);
        }

        private void FileSaveAsClick(object sender, RoutedEventArgs e)
        {
            // Save As passes true as the second flag and never passes the cloud flag.
            ZapiszPakiet(false, true, false);
        }

        private void PackageOpenFromCloudButton_OnClick(object sender, RoutedEventArgs e)
        {
            PackageOpenFromCloud(null, false);
        }

        #endregion

        private string CreateHashDirectory(string appDataPath)
        {
            // The new folder gets a GUID as its name, so each call makes a distinct subfolder of
            // appDataPath, for example appDataPath\3f2a...\.
            var newDirectoryName = System.IO.Path.Combine(appDataPath, Guid.NewGuid().ToString());
            try
            {
                Directory.CreateDirectory(newDirectoryName);
            }
            catch
            {
                // Any failure while creating the folder returns an empty string instead of
                // throwing. Callers must check for an empty result before using it as a path.
                return string.Empty;
            }

            return newDirectoryName;
        }

        #region Zamknij Program

        /// <summary>
        /// Nazwa opcji "Wyjście".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileExitClick(object sender, RoutedEventArgs e)
        {
            // Shuts down the whole WPF application, not just this window.
            Application.Current.Shutdown();
        }

        #endregion

        #region Navigate VM

        private void FirstPreview(object sender, RoutedEventArgs e)
        {
            PrzejdzDoStrony(1, false);
        }

        private void PreviewLast(object sender, RoutedEventArgs e)
        {
            // Goes to the page number equal to the page count of the loaded print. This reads
            // AktualnyDruk without a null check.
            PrzejdzDoStrony(AktualnyDruk.Druk.LiczbaStron, false);
        }

        private void PreviewPrev(object sender, RoutedEventArgs e)
        {
            // The page number is not bounded here. On page 1 this passes 0, so the range is left
            // to PrzejdzDoStrony.
            PrzejdzDoStrony(AktualnyDruk.AktualnaStronaNumer - 1, false);
        }

        private void PreviewNext(object sender, RoutedEventArgs e)
        {
            // On the last page this passes LiczbaStron + 1, the same way PreviewPrev passes 0 on
            // page 1.
            PrzejdzDoStrony(AktualnyDruk.AktualnaStronaNumer + 1, false);
        }

        #endregion

        #region About & AktualizacjaVersji

        private void ActualVersion_OnClick(object sender, RoutedEventArgs e)
        {
            // The user can start an update from this menu item without a prior version check.
            // ProgramAktualizacja still requires the server to answer.
            ProgramAktualizacja();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            string url;
            var hyperlink = sender as Hyperlink;
            if (hyperlink != null)
            {
                // The address comes from the Hyperlink that raised the event. If the sender is not
                // a Hyperlink, nothing is opened.
                url = hyperlink.NavigateUri.ToString();
                ConnectionChecker.Instance.OpenLinkAddress(url);
            }

            // The event is marked as handled in both cases, so WPF does not also try to navigate
            // to the link itself.
            e.Handled = true;
        }

        private void StronaProducenta(object sender, RoutedEventArgs e)
        {
            // Every link handler below opens a fixed address from UstawieniaProgram through
            // ConnectionChecker.
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkNordazo);
        }

        private void Forum(object sender, RoutedEventArgs e)
        {
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkForum);
        }

        private void ContactUs(object sender, RoutedEventArgs e)
        {
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkKontakt);
        }

        private void PomocZdalna(object sender, RoutedEventArgs e)
        {
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkPomoc);
        }

        private void StronaWsparcia(object sender, RoutedEventArgs e)
        {
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkWsparcie);
        }

        private void StronaPobraniaBanki(object sender, RoutedEventArgs e)
        {
            ConnectionChecker.Instance.OpenLinkAddress(UstawieniaProgram.LinkSklep);
        }

        #endregion

        #region Clean Cache

        private void CleaningCacheProgram(object sender, RoutedEventArgs e)
        {
            // All three cleaning menu items call the same method.
            this.CzyszczenieDanychUstawienUzytkownika();
        }

        private void CleaningTemporaryFiles(object sender, RoutedEventArgs e)
        {
            this.CzyszczenieDanychUstawienUzytkownika();
        }

        private void CleaningAllFiles(object sender, RoutedEventArgs e)
        {
            this.CzyszczenieDanychUstawienUzytkownika();
        }

        #endregion

        #region CommandBindings

        private void Open_OnCommandExcuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.OtworzPakietDomyslnie();
        }

        private void Save_OnCommandExcuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same flags as the File > Save menu item, so the keyboard shortcut and the
            // menu save the same way.
            ZapiszPakiet(false, false, this._packageCloudInfo != null);
        }

        private void Print_OnCommandExcuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The Print command calls DrukujInformacjeOProgramie.
            this.DrukujInformacjeOProgramie();
        }

        private void Zoom_Command(object sender, ExecutedRoutedEventArgs e)
        {
            // A command with no parameter is ignored. Any parameter other than the "Plus" and
            // "Minus" strings also does nothing.
            if (e.Parameter == null)
                return;

            if (e.Parameter.ToString().Equals(this.PlusCtrl))
            {
                this.PowieksjZoom();
            }
            else if (e.Parameter.ToString() == this.MinusCtrl)
            {
                this.Pomniejsz();
            }
        }

        /// <summary>
        /// Command parameters of the zoom keys (Ctrl with plus and minus).
        /// </summary>
        private string PlusCtrl => "Plus";

        private string MinusCtrl => "Minus";

        /// <summary>
        /// An update cannot be offered while the update server does not answer.
        /// </summary>
        private bool AktualizacjaNiedostepna()
        {
            return !ConnectionChecker.Instance.CheckConnection(UstawieniaProgram.AdresAktualizacji()).Success;
        }

        private void Pomniejsz()
        {
            if (AktualnyDruk == null) return;
            // Steps the slider down by one LargeChange. WPF's range control keeps Value between
            // Minimum and Maximum, so at the lower end the value stays at Minimum. The change then
            // raises ZoomSlider_ValueChanged, which saves it.
            zoomSlider.Value = zoomSlider.Value - zoomSlider.LargeChange;
        }

        private void PowieksjZoom()
        {
            if (AktualnyDruk == null) return;
            // For example, a value of 100 with a LargeChange of 10 becomes 110, limited by the
            // slider's Maximum.
            zoomSlider.Value = zoomSlider.Value + zoomSlider.LargeChange;
        }

        private void LicencjaPdfZapiszJakoClick(object sender, RoutedEventArgs e)
        {
            // This window is passed to the PDF licence "save as" routine.
            DrukProgramMechanizmy.LicencjaPdfZapiszJako(this);
        }

        private void AppAbout(object sender, RoutedEventArgs e)
        {
            // The About window is shown modally, with this window as its owner.
            new OknoAbout
            {
                Owner = this
            }.ShowDialog();
        }

        #endregion

        private void PokazInformacje(string message)
        {
            // Writes the message to the information text block on the window, replacing any
            // previous text.
            TekstInformacja.Text = message;
        }

        private void ZmianaWyczyscTekst()
        {
            // Clears the information text block by setting it to an empty string.
            TekstInformacja.Text = string.Empty;
        }

        #endregion
    }
}

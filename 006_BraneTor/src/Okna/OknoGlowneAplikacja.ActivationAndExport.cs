/*
 * Handles the main window's license activation menu actions, the prompt to save unsaved package
 * changes, and export of the current package to a file. Each activation handler opens
 * OknoAktywacjaAplikacji as a modal dialog, and when it returns true the handler sets Restartuj
 * and closes this window. Commercial activation and export first go through
 * SaZmianyPytanieZapiszOrazKontynuacja, which can save through ZapiszPakiet or stop the operation.
 * Eksportuj checks for an open package, commercial activation and the PDF format. It picks a
 * target with PackageSaveAsOpen when no path is given, then builds a footer and an exporter and
 * runs the export in a modal OknoEksportDrukow.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using AssemblyInfoProject;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Enums;
using BraneTor.Okna.Aktywacja;
using BraneTor.Tools;
using DrukProject;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.Interfejsy;
using EksportDrukow.Enums;
using EksportDrukow.Exporters;
using EksportDrukow.Windows;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowDrukowanie;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId,
        IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Shows the page counter as "current/total", for example page 3 of a 5-page form gives
        /// "3/5".
        /// </summary>
        private void ZaaktualizujNumerStrony()
        {
            // With no current form the number falls back to 0 and the null total concatenates as
            // empty, giving "0/".
            comboNumerStrony.Text = (AktualnyDruk?.AktualnaStronaNumer ?? 0).ToString() + "/" +
                                    AktualnyDruk?.Druk?.LiczbaStron;
        }

        private void MenuItemActivationRegisterActivate_Click(object sender, RoutedEventArgs e)
        {
            ActivateCommercialLicense();
        }

        public void ActivateCommercialLicense()
        {
            // The first check answers an already active license of kind 2 with an information
            // message. Any other commercially active state is refused with an error by the next
            // check.
            if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA && _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 2)
            {
                WPFMessages.Information.Show(Nordazo.AktywacjaAplikacji.Texts.Informations.
                    AplikacjaKomercyjnaJestJuzAktywowana, this);
                return;
            }

            if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.KomercyjnaAplikacjaZarejestrowana,
                    this);
                return;
            }

            // Unsaved changes are settled before the dialog opens. Because true is passed,
            // answering No also stops activation, as does Cancel or a failed save.
            if (!SaZmianyPytanieZapiszOrazKontynuacja(
                    (string)GetPytanieZapisacZmianyPrzedAktywacja(), true))
            {
                return;
            }

            OknoAktywacjaAplikacji oknoAktywacji = new OknoAktywacjaAplikacji(
                TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA,
                ActivationWindowOpeningMode.ACTIVATE_LICENSE,
                _aktywacjaAplikacjiInfo, this, null, null);
            oknoAktywacji.Owner = this;
            // A true result means activation succeeded. Restartuj is set before Close, so the
            // closing path can see that a restart is wanted.
            if (oknoAktywacji.ShowDialog() == true)
            {
                Restartuj = true;
                Close();
            }
        }

        /// <summary>
        /// Opens the dialog in registration-only mode. Unlike ActivateCommercialLicense, it does
        /// not prompt to save changes first.
        /// </summary>
        private void MenuItemActivationRegister_Click(object sender, RoutedEventArgs e)
        {
            if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                OknoAktywacjaAplikacji oknoAktywacjiAplikacji = new OknoAktywacjaAplikacji(
                    TrybOknoAktywacja.REJESTRACJA,
                    ActivationWindowOpeningMode.ACTIVATE_LICENSE,
                    _aktywacjaAplikacjiInfo, this, null, null);
                oknoAktywacjiAplikacji.Owner = this;
                if (oknoAktywacjiAplikacji.ShowDialog() == true)
                {
                    Restartuj = true;
                    Close();
                }
            }
            else
            {
                WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.KomercyjnaAplikacjaZarejestrowana, this);
            }
        }

        /// <summary>
        /// Uses the same dialog mode as ActivateCommercialLicense but skips its kind-2 check and
        /// the save prompt.
        /// </summary>
        private void MenuItemActivationRegisterActivateOnline_Click(object sender, RoutedEventArgs e)
        {
            if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.KomercyjnaAplikacjaZarejestrowana, this);
                return;
            }

            var oknoAktywacji = new OknoAktywacjaAplikacji(
                TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA,
                ActivationWindowOpeningMode.ACTIVATE_LICENSE,
                _aktywacjaAplikacjiInfo, this, null, null)
            {
                Owner = this
            };
            if (oknoAktywacji.ShowDialog() == true)
            {
                Restartuj = true;
                Close();
            }
        }

        /// <summary>
        /// Returns whether the caller may go on. Cancel gives false, No gives false only when
        /// nieNiePozwalaKontynuowac is true, and any unlisted response gives true.
        /// </summary>
        public bool SaZmianyPytanieZapiszOrazKontynuacja(string trescPytania, bool nieNiePozwalaKontynuowac)
        {
            if (!_zapisDozwolony)
            {
                return true;
            }

            // Only reached when _zapisDozwolony is true; when false the caller may go on with no prompt
            // shown.
            Response zapytanieResponse = (Response)WPFMessages.Question.Show(trescPytania, true, this);
            switch (zapytanieResponse.ResponseEnum)
            {
                case ResponseEnum.Cancel:
                    return false;
                case ResponseEnum.Yes:
                    // The save result decides the outcome, so a failed or cancelled save stops the
                    // caller as well. The third argument depends only on whether _packageCloudInfo is
                    // set.
                    return ZapiszPakiet(false, false, _packageCloudInfo != null);
                case ResponseEnum.No:
                    return !nieNiePozwalaKontynuowac;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Variant used when the program is closing. It shows a custom Yes/No message with an extra
        /// Save button, and rezultat is never changed after it is set to true, so the method
        /// returns true whatever the dialog's answer.
        /// </summary>
        public bool SaZmianyPytanieZapiszOrazKontynuacjaZamykanieProgramu(string trescPytania,
            bool nieNiePozwalaKontynuowac)
        {
            bool rezultat = true;
            if (_zapisDozwolony)
            {
                MessageParameters mb = new MessageParameters();
                // The window is created before its parameters are filled in, so the Save button's
                // click handler below can capture it.
                MessageWindow w = new MessageWindow(mb);

                TextBlock tb = new TextBlock();
                tb.Text = trescPytania;
                tb.TextWrapping = TextWrapping.Wrap;

                Button przyciskZapisz = new Button()
                    { Content = "Zapisz", Height = 23, Width = 120 };
                przyciskZapisz.Click += (sender, e) => ZapiszIZamknijOknoPytania(w);

                mb.OwnerWindow = this;
                mb.WindowType = WindowType.YesNo;
                // With no close button the dialog can only be left through one of its buttons.
                mb.ShowCloseButton = false;
                mb.Title = WPFMessages.Helpers.MessageButtons.DefaultTitle(WindowType.YesNo);
                mb.MessageContent = tb;
                mb.AddButton(przyciskZapisz);

                // The message window's Closing event is routed to this window's
                // OknoGlowneAplikacja_OnClosing handler.
                w.Closing += OknoGlowneAplikacja_OnClosing;
                w.ShowDialog();
            }

            return rezultat;
        }

        private void ZapiszIZamknijOknoPytania(MessageWindow messageWindow)
        {
            // The dialog closes with an OK response only when the save succeeds. On a failed save
            // it stays open, so the user can choose again.
            if (ZapiszPakiet(false, true, false))
            {
                messageWindow.Response.ResponseEnum = ResponseEnum.OK;
                messageWindow.Close();
            }
        }

        /// <summary>
        /// Asks for a target file and returns its full path, despite the variable name, or an empty
        /// string when the dialog is cancelled or returns a blank name.
        /// </summary>
        private string PackageSaveAsOpen()
        {
            string katalogProjektu = string.Empty;
            System.Windows.Forms.SaveFileDialog plikKwerendaDialog = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // A package already saved suggests its own file name. A new one gets a generated
                // name with special characters stripped.
                if (AktualnyPakiet.WasSaved)
                {
                    plikKwerendaDialog.FileName = Path.GetFileName(AktualnyPakiet.PathToPackageFile);
                }
                else
                {
                    plikKwerendaDialog.FileName = DrukProgramMechanizmy.RemoveSpecialCharacters(
                        AktualnyPakiet.SuggestedSaveName(SaZmienioneDokumenty()), string.Empty);
                }

                // The last used folder is preferred over the default, but this method only reads
                // _ostatnioZapisywanyOtwieranyKatalog and never updates it.
                if (string.IsNullOrWhiteSpace(_ostatnioZapisywanyOtwieranyKatalog))
                {
                    plikKwerendaDialog.InitialDirectory = _domyslnyKatalog;
                }
                else
                {
                    plikKwerendaDialog.InitialDirectory = _ostatnioZapisywanyOtwieranyKatalog;
                }

                plikKwerendaDialog.Filter =
                    "PDF (*" + Ustawienia.PlikPdfRozszerzenie + ")|*" + Ustawienia.PlikPdfRozszerzenie;
                if (plikKwerendaDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    !string.IsNullOrWhiteSpace(plikKwerendaDialog.FileName))
                {
                    katalogProjektu = plikKwerendaDialog.FileName;
                }
            }
            finally
            {
                // The WinForms dialog holds native resources, so it is disposed on every path,
                // including exceptions thrown by ShowDialog.
                plikKwerendaDialog.Dispose();
            }

            return katalogProjektu;
        }

        /// <summary>
        /// Returns true on the first package form flagged as modified and false when none is.
        /// </summary>
        private bool SaZmienioneDokumenty()
        {
            try
            {
                foreach (PackageForm formularz in AktualnyPakiet.PackageForms)
                {
                    OtwartyDruk o = DostawcaDrukow.DrukPobierz(formularz.Id);
                    if (formularz.DrukBylModyfikowany)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                // Any exception, including one from the DrukPobierz lookup made for each form,
                // counts as no changes.
                return false;
            }

            return false;
        }

        /// <summary>
        /// The checks run in this order: open package, commercial activation, save prompt, then
        /// format. A user exporting XML can therefore be asked to save before being told the format
        /// is unsupported.
        /// </summary>
        private bool Eksportuj(FormatDruku formatDruku, string sciezkaPliku, bool bezKomunikatu)
        {
            if (AktualnyPakiet == null)
            {
                return false;
            }

            if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
            {
                WPFMessages.Information.Show(DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie, this);
                return false;
            }

            if (!SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedEksportem,
                    true))
            {
                return false;
            }

            if (formatDruku != FormatDruku.PDF)
            {
                WPFMessages.Error.Show(KomunikatNieobslugiwanyFormat(formatDruku.ToString()), this);
                return false;
            }

            bool rezultat = false;
            try
            {
                // A null or blank path means the user picks the file. Cancelling that picker
                // returns false without any message.
                if (string.IsNullOrWhiteSpace(sciezkaPliku))
                {
                    sciezkaPliku = PackageSaveAsOpen();
                }

                if (string.IsNullOrEmpty(sciezkaPliku))
                {
                    return rezultat;
                }

                // The wait cursor is cleared in the finally block, so early returns and exceptions
                // below also restore it.
                Mouse.OverrideCursor = Cursors.Wait;
                // The target folder is created when missing, for example when a caller passes a
                // path in a folder that does not exist yet.
                if (!Directory.Exists(Path.GetDirectoryName(sciezkaPliku)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sciezkaPliku));
                }

                // Activation kind 1 is passed to the footer builder as a separate flag, next to
                // the commercial-activation flag and the product name read from this assembly's
                // attributes.
                bool pierwszyRodzajAktywacji = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 1;
                AssemblyInfoElement assemblyInformation =
                    new AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());
                string tekstStopki = DrukowanieStopka.DrukStopkaTresc(
                    UstawieniaProgram.DrukujInformacjaNordazo,
                    _konfiguracjaUzytkownika.UstawieniaDrukowanie.CzyWylaczoneDrukowanieStopki,
                    pierwszyRodzajAktywacji,
                    _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna,
                    assemblyInformation.AssemblyProduct);

                DrukiEksportTextsProvider dostawcaTekstow = new DrukiEksportTextsProvider();
                IFormsExporter eksporter = FormsExporterFactory.GetExporter(dostawcaTekstow,
                    AktualnyPakiet,
                    DostawcaDrukow,
                    tekstStopki, formatDruku, string.Empty, ExportType.ExportPdf, true, null);
                // A null exporter ends the export with false and shows no message.
                if (eksporter == null)
                {
                    return rezultat;
                }

                OknoEksportDrukow oknoEksportu = new OknoEksportDrukow(sciezkaPliku, eksporter,
                    dostawcaTekstow.TrwaEksport(formatDruku.ToString()),
                    dostawcaTekstow.EksportTrwaPoczekajNaZakonczenie);
                oknoEksportu.Owner = this;
                // Any result other than true from the export window, including a closed or
                // cancelled dialog, is treated as a failure.
                if (oknoEksportu.ShowDialog() != true)
                {
                    return rezultat;
                }

                Mouse.OverrideCursor = null;
                rezultat = true;
                // bezKomunikatu suppresses only the success message. Errors are still shown.
                if (!bezKomunikatu)
                {
                    WPFMessages.Information.Show(dostawcaTekstow.EksportZostalZakonczony, this);
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(new DrukiEksportTextsProvider().BladOgolny,
                    ExceptionExtension.ErrorInfo(ex),
                    this);
                rezultat = false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return rezultat;
        }

        /// <summary>
        /// Builds the message text for an unsupported export format from the format's enum name.
        /// </summary>
        private static string KomunikatNieobslugiwanyFormat(string format)
        {
            return new DrukiEksportTextsProvider().NiezdefiniowanyRodzajEksportu(format);
        }

        /// <summary>
        /// Shows an error about an unsupported extension, filling the name and extension into the
        /// Teksty format string.
        /// </summary>
        private void KomunikatNieobslugiwanyFormat(string nazwa, string rozszerzenie)
        {
            WPFMessages.Error.Show(string.Format(Teksty.Bledy.Inne.BladNieobslugiwaneRozszerzenie, nazwa, rozszerzenie), this);
        }

        private void btnPDFExport_Click(object sender, RoutedEventArgs e)
        {
            // A null path makes Eksportuj ask for a target file.
            Eksportuj(FormatDruku.PDF, null, false);
        }

        private void btnXMLExport_Click(object sender, RoutedEventArgs e)
        {
            // Passes the XML format, which Eksportuj rejects with an unsupported-format error once
            // the activation and save checks pass.
            Eksportuj(FormatDruku.XML, null, false);
        }
    }
}

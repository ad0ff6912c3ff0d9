/*
 * Builds and validates a JPK_EWP document from the current form, opens the e-Deklaracje module
 * window modally, and records declaration document ids for the opened package form. It also drives
 * the fill-in examples feature: the routed command, the notification bar and its close button. The
 * rest handles menu items that carry a link in their Tag. Most methods read the shared
 * AktualnyPakiet, AktualnyDruk, _konfiguracjaUzytkownika and _aktywacjaAplikacjiInfo state. The
 * display-mode StartPrograma reads the document id that SaveDeclarationDocumentId stores for the
 * form returned by GetOpenedMainForm.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationUpdateChecker.Interfaces;
using AssemblyInfoProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using PelraVia;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.DrukowanieWspolne;
using BraneTor.Helpers;
using BraneTor.Messages.FillInExamples.Controls;
using BraneTor.Tools;
using BraneTorCloudStorage.Entities;
using DrukProject.Entities;
using DrukProject.Entities.Package;
using IxraVo;
using EksportDrukow.Interfaces;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using StatusOperacji;
using Nordazo.WindowsRegistryHandler;
using KonfiguracjaUzytkownikaProjekt;
using KonwerteryProject;
using Microsoft.Win32;
using WpfHelper;
using WPFMessages;
using WzoryDrukowDrukowanie.Interfaces;
using WzoryDrukowUstawienia.Entities;
using WzoryDrukowUstawienia.Konfiguracja;
using OknoPrzykladyWypelnien = BraneTor.Messages.FillInExamples.Windows.OknoPrzykladyWypelnien;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Errors are shown to the user here, and the status is also returned. A successful status
        /// does not guarantee a document, because jpkEwp stays null when the form defines no
        /// JPK_EWP formula.
        /// </summary>
        private StatusOperacji.Status FillJPKEwp(out JPK_EWP jpkEwp)
        {
            var result = new Status(true);
            jpkEwp = null;

            try
            {

                // An empty or null formula skips all work, so the method returns Success = true
                // with jpkEwp = null.
                if (!string.IsNullOrEmpty(AktualnyDruk.Druk.FillJPK_EWPDocumentFormula))
                {
                    // With no forms in the provider there is nothing to fill from, so the user
                    // gets an information message rather than an error dialog.
                    if (!DostawcaDrukow.HasForms)
                    {
                        result.Success = false;
                        result.Message = Teksty.Bledy.JPKEWP.OpenedFormsProviderNotFound;
                        WPFMessages.Information.Show(result.Message, this);
                    }
                    else
                    {
                        result = AktualnyDruk.FillJPK_EWPDocument(DostawcaDrukow, out jpkEwp);

                        if (result.Success)
                        {
                            // The validation status replaces the fill status, and a validation
                            // failure is returned without any message shown here.
                            result = jpkEwp.Validate();
                        }
                        else
                        {
                            WPFMessages.Error.Show(result.Message, result.Details, this);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This also catches exceptions from Validate. In that case jpkEwp keeps the
                // document already assigned by FillJPK_EWPDocument, so it can be non-null on
                // failure.
                result.Success = false;
                result.Details = e.ErrorInfo();
                result.Message = Teksty.Bledy.JPKEWP.FillingDocumentFailed;
                WPFMessages.Error.Show(result.Message, result.Details, this);
            }

            return result;

        }
        
        /// <summary>
        /// Otwiera okno modułu e-Deklaracji dla wskazanego dokumentu
        /// </summary>
        private void StartPrograma(Dokument dokument, TrybyAplikacji trybAplikacji, string pierwszyParametr, string drugiParametr, bool czyPelnaAktywacja, string nazwaProduktu, bool drukujInformacje, bool wylaczoneDrukowanieStopki, string dodatkowyParametr)
        {
            // Opens the module for a given document. The Id of GetOpenedMainForm is passed on, so
            // an opened main form is required.
            var wsHelper = new WsHelper();

            var programPomocniczy = new OknoModulEDeklaracje(dokument, trybAplikacji, pierwszyParametr, drugiParametr, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, (UstawieniaEDeklaracje)_konfiguracjaUzytkownika.UstawieniaEDeklaracje,
                _formsManager, new DrukowanieWspolne.DrukowanieWspolne() { UstawieniaPodgladuWydruku = new UstawieniaPodgladuWydruku(_konfiguracjaUzytkownika.UstawieniaDrukowanie, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)}, czyPelnaAktywacja, nazwaProduktu, drukujInformacje, wylaczoneDrukowanieStopki, wsHelper, new DrukiEksportTextsProvider(), dodatkowyParametr,
                new UpoFactory(), this, _applicationInfo, GetOpenedMainForm().Id);

            // ShowDialog blocks until the module window closes, and the finally block disposes it
            // even if ShowDialog throws.
            try
            {
                programPomocniczy.Owner = this;
                programPomocniczy.ShowDialog();
            }
            finally
            {
                programPomocniczy?.Dispose();
            }
        }

        /// <summary>
        /// Stores the declaration document id for the currently opened package form. An existing
        /// pair for that form id is overwritten; otherwise a new pair is appended.
        /// </summary>
        public void SaveDeclarationDocumentId(string documentId)
        {
            try
            {
                // Stays true only when no pair matches the form id, which is what triggers the Add
                // below.
                var change = true;

                var packageForm = GetOpenedMainForm();

                if (packageForm == null)
                {
                    // With no opened form nothing is stored and the status panel is not refreshed.
                    return;
                }

                foreach (var pair in AktualnyPakiet.DeclarationDocumentIdPackageFormIdPairs)
                {
                    if (pair.PackageFormId == packageForm.Id)
                    {
                        pair.DeclarationDocumentId = documentId;
                        change = false;
                        // Only the first matching pair is updated, so a form id that appears twice
                        // keeps its later duplicates unchanged.
                        break;
                    }
                }

                if (change)
                {
                    AktualnyPakiet.DeclarationDocumentIdPackageFormIdPairs.Add(new DeclarationDocumentIdPackageFormIdPair { DeclarationDocumentId = documentId, PackageFormId = packageForm.Id });
                }

                // Refreshes the status panel after the change. The third argument is true only
                // when cloud information for the package exists.
                PokazOkienkoDotyczaceStanu(true, false, _packageCloudInfo != null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Otwiera okno modułu e-Deklaracji w podanym trybie
        /// </summary>
        private void StartPrograma(TrybyAplikacji trybAplikacji)
        {
            // An activation kind value of 1 is treated as full activation and passed to the
            // module.
            var czyPelnaAktywacja = _aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 1;

            var wsHelper = new WsHelper();


            // Every mode except WYSWIETLENIE_DOKUMENTU opens the module without a document id.
            // Document display instead looks up the id saved by SaveDeclarationDocumentId for the
            // opened form.
            if (trybAplikacji != TrybyAplikacji.WYSWIETLENIE_DOKUMENTU)//Zwykly EDeklaracje
            {
                var programPomocniczy = new OknoModulEDeklaracje(trybAplikacji, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, _konfiguracjaUzytkownika.UstawieniaEDeklaracje,
                        _formsManager, new DrukowanieWspolne.DrukowanieWspolne() { UstawieniaPodgladuWydruku = new UstawieniaPodgladuWydruku(_konfiguracjaUzytkownika.UstawieniaDrukowanie, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna) }, czyPelnaAktywacja, new AssemblyInfoClass().Info(Assembly.GetExecutingAssembly()).AssemblyProduct,
                        UstawieniaProgram.DrukujInformacjaNordazo, _konfiguracjaUzytkownika.UstawieniaDrukowanie.CzyWylaczoneDrukowanieStopki, wsHelper, new DrukiEksportTextsProvider(), new UpoFactory(), this, _applicationInfo);

                try
                {
                    programPomocniczy.Owner = this;
                    programPomocniczy.ShowDialog();
                }
                finally
                {
                    programPomocniczy?.Dispose();
                }
            }
            else//EDeklaracje v2.0
            {
                // The product name shown by the module is taken from the AssemblyProduct attribute
                // of the executing assembly.
                var aktywationInfo = new AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());
                // Unlike the other branch, this constructor does not receive the main window as an
                // argument; the window is only set as Owner below.
                var programPomocniczy = new OknoModulEDeklaracje(AktualnyPakiet.GetDeclarationDocumentId(GetOpenedMainForm().Id), trybAplikacji,
                    _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, _konfiguracjaUzytkownika.UstawieniaEDeklaracje, _formsManager,
                    new DrukowanieWspolne.DrukowanieWspolne() { UstawieniaPodgladuWydruku = new UstawieniaPodgladuWydruku((UstawieniaDrukowania)_konfiguracjaUzytkownika.UstawieniaDrukowanie, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna) },
                    czyPelnaAktywacja, aktywationInfo.AssemblyProduct, UstawieniaProgram.DrukujInformacjaNordazo,
                    _konfiguracjaUzytkownika.UstawieniaDrukowanie.CzyWylaczoneDrukowanieStopki, wsHelper,
                    new DrukiEksportTextsProvider(), new UpoFactory(), _applicationInfo);

                try
                {
                    programPomocniczy.Owner = this;
                    programPomocniczy.ShowDialog();
                }
                finally
                {
                    programPomocniczy?.Dispose();
                }
            }

        }

        #region Events

        private void SprawdzCanExecutePrzykladyWypelnien(object sender, CanExecuteRoutedEventArgs e)
        {
            // A package form is looked up only when a package and a current form exist and the
            // package has at least one form. For example, an empty package yields null, which
            // disables the command.
            var packageForm = AktualnyPakiet != null && AktualnyDruk != null && AktualnyPakiet.GetPackageForms().Any() ? AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku) : null;

            // The command is enabled only when the current form has fill-in examples.
            e.CanExecute = packageForm != null
                && packageForm.HasFillInExamples;
        }

        private void WykonajPrzykladyWypelnien(object sender, ExecutedRoutedEventArgs e)
        {
            ShowFillInExamples();
        }

        /// <summary>
        /// Shared by the command and the notification bar link.
        /// </summary>
        private void ShowFillInExamples()
        {
            // When this check returns true, the examples window opens for the current form.
            // Otherwise RozszerzonyTryb_OpenXml_Check_Image is called with this window instead.
            if (_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(AktualnyPakiet, false))
            {
                var exampleFillWindow = new OknoPrzykladyWypelnien(AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku));

                try
                {
                    exampleFillWindow.Owner = this;
                    exampleFillWindow.Show();
                }
                finally
                {
                    exampleFillWindow?.Dispose();
                }
            }
            else
            {
                _rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(AktualnyPakiet, false, this);
            }
        }

        private void FillInExamplesNotificationMessageControl_ShowFillInExamples(object sender, EventArgs e)
        {
            // The notification bar link takes the same path as the menu command.
            ShowFillInExamples();
        }

        private void FillInExamplesNotificationMessageControl_CloseButtonClick(object sender, EventArgs e)
        {
            // Both package and current form are needed to find the form, and the handler does
            // nothing when either is missing.
            var package = AktualnyPakiet != null && AktualnyDruk != null ? AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku) : null;

            if (package != null)
            {
                package.DontShowFillInExamplesNotification = true;
            }
        }

        #region Menu

        /// <summary>
        /// Checks run from broad to specific: missing state or inactive commercial activation, then
        /// the user's global switch, then the current form's own conditions. The bar is visible
        /// only when all of them pass.
        /// </summary>
        private void UstawWidocznoscPrzykladowWypelnien()
        {
            if (AktualnyPakiet == null || AktualnyDruk == null
                || _aktywacjaAplikacjiInfo == null || _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna == false
                || _konfiguracjaUzytkownika == null || _konfiguracjaUzytkownika.Ogolne == null)
            {
                fillInExamplesMessage.Visibility = Visibility.Collapsed;
                return;
            }

            if (_konfiguracjaUzytkownika.Ogolne.TurnOffFillInExamplesNotification)
            {
                fillInExamplesMessage.Visibility = Visibility.Collapsed;
                return;
            }

            var opakowanie = AktualnyPakiet.GetPackageForm(AktualnyDruk.IdentyfikatorDruku);

            // The bar is hidden when the form is not found, has no examples, or its bar was closed
            // by the user.
            if (opakowanie == null
                || opakowanie.HasFillInExamples == false
                || opakowanie.DontShowFillInExamplesNotification)
            {
                fillInExamplesMessage.Visibility = Visibility.Collapsed;
                return;
            }

            fillInExamplesMessage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Treats the menu item's Tag as a link address and opens it through OtworzAdresLinku.
        /// </summary>
        private void MenuItemZTagiem_Click(object sender, RoutedEventArgs e)
        {
            var menu = sender as MenuItem;

            var item = menu?.Tag;

            // A sender that is not a MenuItem, or a MenuItem without a Tag, ends here.
            if (item == null)
            {
                return;
            }

            var message = item.ToString();

            // An empty Tag text means the item has no link, so nothing is opened.
            if (message == string.Empty)
            {
                return;
            }

            // The shared ConnectionChecker instance is passed along with the address.
            OtworzAdresLinku(Nordazo.InternetConnection.ConnectionChecker.Instance, message);
        }

        #endregion

        #endregion

        #endregion
    }
}

/*
 * Handles the main window's financial statement commands and turns an opened form's document
 * summary into a record for the contractor database. PrzerzucDaneDoBazyKontrahentow reads one or
 * two entities from the summary and picks which one's identifiers describe the main taxpayer. It
 * then maps the statement kind to a document type and fills a new Dokument, returned through an
 * out parameter. The CanExecute handlers enable the KAS send, validation and import commands from
 * the state reported by DostawcaDrukow and the current package. Import asks for confirmation, a
 * file and an import option before passing the chosen importer to _UstawienieDokumentuZDRF.
 */
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.Entities;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.FinancialStatements.Import;
using DrukProject.Entities.PodsumowanieDokumentu;
using DrukProject.Import;
using ElectronicFinancialStatements.Enums;
using FileSystemTools;
using Nordazo.AktywacjaAplikacji;
using StatusOperacji;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using WPFMessages.Enums;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, INotifyPropertyChanged, IActivationProcessWatcher, IAktualizacjaCheckWindow, IPackageFormsProvider, IPackageStoreDeclarationId
    {
        /// <summary>
        /// On success returns a successful Status and a filled dokument. When the summary has no
        /// first entity it returns a failed Status with the missing-entity message and leaves
        /// dokument null. The method only builds the object; nothing here stores it.
        /// </summary>
        private Status PrzerzucDaneDoBazyKontrahentow(OtwartyDruk otwartyDruk, PodsumowanieDokumentu podsumowanie, string nazwaPliku, FinancialStatementKind rodzajSprawozdania, out Dokument dokument)
        {
            Status status = new Status(true);
            // Assigned before any return so the out parameter is also set on the failure path.
            dokument = null;

            string deklaracjaNazwa = GetOpenedMainForm().NameToDisplay;
            // These hold the main taxpayer's identifiers, filled further down from whichever
            // entity is chosen.
            string identyfikator = string.Empty;
            string numerKrs = string.Empty;
            string numerPesel = string.Empty;
            string numerRegon = string.Empty;
            string numerNip = string.Empty;
            string podmiot = string.Empty;

            Podmiot podmiot1 = podsumowanie.Podmiot1;
            if (podmiot1 == null)
            {
                status.Success = false;
                status.Message = "Brak danych podmiotu.";
                return status;
            }

            // The first entity's own fields are kept apart from the main taxpayer fields, so
            // Dokument records both entities side by side.
            int rola1 = (int)podmiot1.RodzajPodmiotu;
            string identyfikator1 = podmiot1.IdentyfikatorPodatnika;
            string numerKrs1 = podmiot1.NumerKrs;
            string numerPesel1 = podmiot1.NumerPesel;
            string numerRegon1 = podmiot1.NumerRegon;
            string numerNip1 = podmiot1.NumerNip;
            string imie1 = podmiot1.Imie;
            string nazwisko1 = podmiot1.Nazwisko;
            // A null or whitespace-only name falls back to first name, a space and surname; first
            // name "A" and surname "B" give "A B", and two null parts give a single space.
            string nazwaPodmiotu1 = podmiot1.Nazwa == null || podmiot1.Nazwa.Trim() == string.Empty
                ? podmiot1.Imie + " " + podmiot1.Nazwisko
                : podmiot1.Nazwa;
            DateTime? dataUrodzenia1 = podmiot1.DataUrodzenia;

            string nazwaPodmiotu2 = string.Empty;
            int rola2 = 0;
            string identyfikator2 = string.Empty;
            string numerKrs2 = string.Empty;
            string numerPesel2 = string.Empty;
            string numerRegon2 = string.Empty;
            string numerNip2 = string.Empty;
            string imie2 = string.Empty;
            string nazwisko2 = string.Empty;
            // Unlike the strings, this starts as default(DateTime) wrapped in the nullable, so
            // HasValue is true even when there is no second entity.
            DateTime? dataUrodzenia2 = default(DateTime);

            // The second entity is optional; without it the role stays 0 and its strings stay
            // empty.
            Podmiot podmiot2 = podsumowanie.Podmiot2;
            if (podmiot2 != null)
            {
                rola2 = (int)podmiot2.RodzajPodmiotu;
                identyfikator2 = podmiot2.IdentyfikatorPodatnika;
                numerKrs2 = podmiot2.NumerKrs;
                numerNip2 = podmiot2.NumerNip;
                numerPesel2 = podmiot2.NumerPesel;
                numerRegon2 = podmiot2.NumerRegon;
                imie2 = podmiot2.Imie;
                nazwisko2 = podmiot2.Nazwisko;
                dataUrodzenia2 = podmiot2.DataUrodzenia;
                nazwaPodmiotu2 = podmiot2.Nazwa == null || podmiot2.Nazwa.Trim() == string.Empty
                    ? podmiot2.Imie + " " + podmiot2.Nazwisko
                    : podmiot2.Nazwa;
            }

            // Chooses the main taxpayer: the first entity when its kind is the enum's default
            // value, otherwise the second entity if present, else the first entity again. The
            // second entity's identifiers are used only when the first has a non-default kind and
            // a second exists.
            if (podmiot1.RodzajPodmiotu == default(RodzajPodmiotu))
            {
                identyfikator = podmiot1.IdentyfikatorPodatnika;
                numerKrs = podmiot1.NumerKrs;
                numerNip = podmiot1.NumerNip;
                numerPesel = podmiot1.NumerPesel;
                numerRegon = podmiot1.NumerRegon;
                podmiot = nazwaPodmiotu1;
            }
            else if (podmiot2 != null)
            {
                identyfikator = podmiot2.IdentyfikatorPodatnika;
                numerKrs = podmiot2.NumerKrs;
                numerNip = podmiot2.NumerNip;
                numerPesel = podmiot2.NumerPesel;
                numerRegon = podmiot2.NumerRegon;
                podmiot = nazwaPodmiotu2;
            }
            else
            {
                identyfikator = podmiot1.IdentyfikatorPodatnika;
                numerKrs = podmiot1.NumerKrs;
                numerNip = podmiot1.NumerNip;
                numerPesel = podmiot1.NumerPesel;
                numerRegon = podmiot1.NumerRegon;
                podmiot = nazwaPodmiotu1;
            }

            string kodUrzedu = podsumowanie.UrzadSkarbowyKod;
            string nazwaUrzedu = podsumowanie.UrzadSkarbowyNazwa;
            bool? osobaFizyczna = podsumowanie.OsobaFizyczna;
            // The application id comes from the application's settings, not from the summary.
            int idAplikacji = Properties.Settings.Default.IdAplikacja;

            // The opened form's declaration descriptor supplies the fallback document type and the
            // JPK and UPO types below.
            DrukProject.Deklaracje.EDeklaracje deklaracja = (DrukProject.Deklaracje.EDeklaracje)otwartyDruk.Druk.EDeklaracje;

            int typDokumentu = 0;
            // With no statement kind the document type is taken from the descriptor's
            // DeclarationType.
            if (rodzajSprawozdania == FinancialStatementKind.None)
            {
                typDokumentu = (int)deklaracja.DeclarationType;
            }
            else
            {
                // The statement kinds KRS, KAS, US and the budget establishment's map to document
                // types 3 to 6. Any other kind leaves typDokumentu at 0.
                switch (rodzajSprawozdania)
                {
                    case FinancialStatementKind.KRS:
                        typDokumentu = (int)BazaKontrahentowProject.Enums.DeclarationType.SPRAWOZDANIE_KRS;
                        break;
                    case FinancialStatementKind.KAS:
                        typDokumentu = (int)BazaKontrahentowProject.Enums.DeclarationType.SPRAWOZDANIE_KAS;
                        break;
                    case FinancialStatementKind.US:
                        typDokumentu = (int)BazaKontrahentowProject.Enums.DeclarationType.SPRAWOZDANIE_US;
                        break;
                    case FinancialStatementKind.SAMORZ_ZAKL_BUDZETOWY:
                        typDokumentu = (int)BazaKontrahentowProject.Enums.DeclarationType.SPRAWOZDANIE_US_SAMORZ_ZAKL_BUDZETOWY;
                        break;
                }
            }

            // These come from the descriptor whatever the statement kind is.
            int typDokumentuJpk = (int)deklaracja.JpkType;
            int typUpo = (int)deklaracja.UpoType;

            // Each call gets a fresh GUID as Uid and the local current time as creation time, so
            // two transfers of the same summary produce distinct records.
            dokument = new Dokument
            {
                DeklaracjaNazwa = deklaracjaNazwa,
                Uid = Guid.NewGuid().ToString(),
                DataUtworzenia = DateTime.Now,
                IdentyfikatorPodatnika = identyfikator,
                NumerKrsPodatnika = numerKrs,
                NumerNipPodatnika = numerNip,
                NumerPeselPodatnika = numerPesel,
                NumerRegonPodatnika = numerRegon,
                Podmiot = podmiot,
                Podmiot1 = nazwaPodmiotu1,
                Podmiot2 = nazwaPodmiotu2,
                Rola1 = rola1,
                IdentyfikatorPodatnika1 = identyfikator1,
                NumerKrsPodatnika1 = numerKrs1,
                NumerNipPodatnika1 = numerNip1,
                NumerPeselPodatnika1 = numerPesel1,
                NumerRegonPodatnika1 = numerRegon1,
                ImiePierwsze1 = imie1,
                Nazwisko1 = nazwisko1,
                DataUrodzenia1 = dataUrodzenia1,
                Rola2 = rola2,
                IdentyfikatorPodatnika2 = identyfikator2,
                NumerKrsPodatnika2 = numerKrs2,
                NumerNipPodatnika2 = numerNip2,
                NumerPeselPodatnika2 = numerPesel2,
                NumerRegonPodatnika2 = numerRegon2,
                ImiePierwsze2 = imie2,
                Nazwisko2 = nazwisko2,
                DataUrodzenia2 = dataUrodzenia2,
                KodUrzedu = kodUrzedu,
                NazwaUrzeduSkarbowego = nazwaUrzedu,
                OsobaFizyczna = osobaFizyczna,
                IdAplikacja = idAplikacji,
                NazwaPliku = nazwaPliku,
                RodzajDokumentuDeklaracji = typDokumentu,
                TypDokumentuJPK = typDokumentuJpk,
                TypUpo = typUpo,
                KodFormularza = podsumowanie.KodFormularza,
                KodSystemowy = podsumowanie.KodSystemowy,
                WersjaSchemy = podsumowanie.WersjaSchemy,
                RodzajDokumentuJPK = podsumowanie.RodzajDokumentuJPK,
                AliasPodatnika1 = podsumowanie.AliasPodatnika1,
                AliasPodatnika2 = podsumowanie.AliasPodatnika2
            };

            return status;
        }
        /// <summary>
        /// Sending to KAS is enabled only when a provider exists, the statement has formulas and
        /// the provider does not report KAS sending as disabled.
        /// </summary>
        private void SprawozdanieFinansoweKas_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DostawcaDrukow != null &&
                           DostawcaDrukow.FinancialStatementHaveFormulas() &&
                           !DostawcaDrukow.IsSendingFinancialStatementToKASIsDisabled();
        }
        private void SprawozdanieFinansoweKas_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the statement kind and the first flag differ from the validation command's
            // call.
            SprawozdaniaFinansoweKliknieto(FinancialStatementKind.KAS, false, true);
        }
        private void SprawozdanieFinansoweWalidacja_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Validation needs an opened statement; a budget establishment's statement must also
            // have both data and formulas, while other statements need nothing more.
            e.CanExecute = DostawcaDrukow != null &&
                           DostawcaDrukow.IsFinancialStatementOpened() &&
                           (!DostawcaDrukow.IsFinancialStatementForSamorzadowyZakladBudzetowy() ||
                            (DostawcaDrukow.FinancialStatementHaveData() &&
                             DostawcaDrukow.FinancialStatementHaveFormulas()));
        }
        private void SprawozdanieFinansoweWalidacja_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // FinancialStatementKind.None is passed here, unlike the KAS command.
            SprawozdaniaFinansoweKliknieto(FinancialStatementKind.None, true, true);
        }
        /// <summary>
        /// Import is allowed only when the provider can operate on the statement and the current
        /// package is not read-only; the Executed overload of the same name does the work.
        /// </summary>
        private void ImportFinancialStatement(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DostawcaDrukow != null &&
                           DostawcaDrukow.CanOperateOnFinancialStatement() &&
                           !AktualnyPakiet.IsReadOnly;
        }
        private void ImportFinancialStatement(object sender, ExecutedRoutedEventArgs e)
        {
            // Declared outside try so they exist before any step can throw; the catch below
            // reports a failure anywhere in the flow.
            bool canImportFromNordazo2017 = false;
            string questionText = null;
            try
            {
                // When this check on the current package returns false, the second
                // _rozszerzonyTryb call runs with this window as owner and the import stops.
                if (!_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(AktualnyPakiet, false))
                {
                    _rozszerzonyTryb.RozszerzonyTryb_OpenXml_Check_Image(AktualnyPakiet, false, this);
                    return;
                }
                canImportFromNordazo2017 = Importer.CanImportFromBilansNordazo2017(DostawcaDrukow, AktualnyPakiet);
                // The flag picks both the confirmation text and, below, the file filter.
                questionText = canImportFromNordazo2017 ? ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MessageBeforeImportingDataBilansAndNordazo : ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MessageBeforeImportingDataOnlyNordazo;
                // Any answer other than Yes cancels without a message.
                if (WPFMessages.Question.Show(questionText, this).ResponseEnum != ResponseEnum.Yes) return;
                // The dialog is disposed when the block ends, including on the early returns
                // inside it.
                using (var op = new System.Windows.Forms.OpenFileDialog())
                {
                    op.Filter = Importer.GenerateImportWindowFilesFilter(canImportFromNordazo2017);
                    // Starts in the last used folder, falling back to the default folder when that
                    // is null or empty.
                    op.InitialDirectory = _ostatnioZapisywanyOtwieranyKatalog;
                    if (String.IsNullOrEmpty(op.InitialDirectory))
                        op.InitialDirectory = _domyslnyKatalog;
                    if (op.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                    // A locked file ends the import here with no error shown by this method.
                    if (Helpers.FileHelper.IsFileLocked(op.FileName)) return;
                    // The importer is chosen from the file name; null means none fits, and the
                    // error names the file's extension.
                    Importer importer = ImporterFactory.GetImporter(op.FileName, _applicationInfo);
                    if (importer == null)
                    {
                        WPFMessages.Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MissingImporterForGivenFile(new FileInfo(op.FileName).Extension), this);
                        return;
                    }
                    // Stays at the enum's default when the importer does not ask; when it does
                    // ask, a default answer means the user cancelled.
                    BilansImportOpcja wybranyRodzajImportu = default(BilansImportOpcja);
                    if (importer.AskBilansImportOption)
                    {
                        wybranyRodzajImportu = BraneTor.Import.ImportTools.BilansImportOpcjePytanie();
                        if (wybranyRodzajImportu == default(BilansImportOpcja)) return;
                    }

                    // The transfer target is the enum's default here; only the import option
                    // varies.
                    ParametryPrzenoszeniaDanych parametrySilnika = new ParametryPrzenoszeniaDanych()
                    {
                        CelPrzenoszenia = default(CelPrzenoszeniaDanych),
                        BilansImportOpcja = wybranyRodzajImportu
                    };

                    _UstawienieDokumentuZDRF(importer, parametrySilnika);
                }
            }
            catch (Exception ex)
            {
                // An exception from the checks, dialog, factory or import is shown with its
                // message instead of propagating.
                WPFMessages.Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.GeneralErrorWhileImportingData, ex.Message, this);
            }
            finally
            {
                // Runs on every exit path, early returns and exceptions included, so a cursor
                // override left set during the import is cleared.
                Mouse.OverrideCursor = null;
            }
        }
    }
}

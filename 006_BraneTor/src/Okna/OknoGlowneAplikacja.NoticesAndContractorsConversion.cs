/*
 * Handles two start-up tasks of the main window: showing a notice from a web service, and
 * converting the contractor database to new dictionary values. Notices are fetched only for an
 * active activation with the non-commercial flag set, then wrapped in an information window whose
 * Loaded and Closed events record the display and the user's "don't show again" choice. The
 * conversion has three overloads: two check that three dictionary kinds exist and then hand off to
 * the third, which optionally backs up the database, rescans contractors for validation errors,
 * runs the converter and writes two settings values, a done flag and a success status. When
 * contractors fail validation, a warning dialog offers a PDF list of them, opened directly for
 * administrators and otherwise through an elevated "Open with" dialog.
 */
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.KomunikatyWebService;
using BraneTor.Okna.Kontrahenci;
using BraneTor.Teksty.Bledy;
using Kontrahent = BazaKontrahentowProject.Entities.Kontrahent;
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji;
using KonfiguracjaUzytkownikaProjekt;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher,
        IPackageFormsProvider
    {

        #region Metody

        #region Metody.Sprawdzenia

        /// <summary>
        /// Notices are fetched only when _aktywacjaAplikacjiInfo is present, its Status is 1 and its activation
        /// state is StandardowaZbytData. All service errors are swallowed, so a missing connection
        /// never blocks start-up.
        /// </summary>
        private void SprawdzAktualizacje()
        {
            try
            {
                // Three guards return quietly with no service call: no activation info, an
                // activation state other than AKTYWNA, or a false
                // AplikacjaJestNiekomercyjnaAktywna.
                if (_aktywacjaAplikacjiInfo is null)
                {
                    return;
                }

                if (this._aktywacjaAplikacjiInfo.StanAktywacji != Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.AKTYWNA)
                {
                    return;
                }

                if (!this._aktywacjaAplikacjiInfo.AplikacjaJestNiekomercyjnaAktywna)
                {
                    return;
                }

                // The client is disposed in the finally below even when the call throws, and the
                // outer empty catch then swallows that exception.
                KomunikatyAplikacjiNordazoPortTypeClient s = new KomunikatyAplikacjiNordazoPortTypeClient();
                try
                {
                    // Requests notices for the activation kind, passed as its integer form, with a
                    // fixed 1 as the first argument.
                    var o = s.KomunikatyPobierz(
                        1,
                        _aktywacjaAplikacjiInfo.RodzajAktywacjiInt);

                    // Picks at most one notice, taking into account what _konfiguracjaUzytkownika records as
                    // already shown. With null, no window is created.
                    Komunikat komunikat = Komunikat.Wybierz(o, this._konfiguracjaUzytkownika);

                    if (komunikat != null)
                    {
                        // The window is only built and wired here; this method does not show it,
                        // so the handlers fire whenever the owner displays and closes it.
                        this._oknoInformacyjne = new WpfOknoInformacyjne.Okna.OknoInformacyjne(komunikat, this, this.dockContent);

                        // Removing each handler before adding it keeps the subscription single, so
                        // one load or close never records twice.
                        this._oknoInformacyjne.Loaded -= new RoutedEventHandler(this.OknoInformacyjne_Loaded);
                        this._oknoInformacyjne.Loaded += new RoutedEventHandler(this.OknoInformacyjne_Loaded);
                        this._oknoInformacyjne.Closed -= new EventHandler(this.OknoInformacyjne_Closed);
                        this._oknoInformacyjne.Closed += new EventHandler(this.OknoInformacyjne_Closed);
                    }
                }
                finally
                {
                    ((IDisposable)s).Dispose();
                }
            }
            catch { }

        }

        /// <summary>
        /// Sprawdza po zamknięciu okna do jakich programów została pokazana informacja
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OknoInformacyjne_Closed(object sender, EventArgs e)
        {
            try
            {
                if (this._konfiguracjaUzytkownika != null && this._oknoInformacyjne != null && this._oknoInformacyjne.Komunikat != null)
                {
                    // Only notices with a positive Id are stored, so one with Id 0 or below can
                    // reappear. The cast needs the concrete WyswietloneKomunikaty type; if it
                    // fails, the empty catch hides it and nothing is saved.
                    if (this._oknoInformacyjne.Komunikat.Id > 0)
                    {
                        ((WyswietloneKomunikaty)this._konfiguracjaUzytkownika.WyswietloneKomunikaty).NiePokazujWiecej(this._oknoInformacyjne.Komunikat, this._oknoInformacyjne.NiePokazujWiecej);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Zapisuje komunikat jako wyświetlony
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OknoInformacyjne_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike the Closed handler this has no try, so an exception from
            // WyswietlenieZarejestruj leaves the Loaded event. The local current time is stored as
            // the display moment.
            if (this._konfiguracjaUzytkownika != null && this._oknoInformacyjne != null && this._oknoInformacyjne.Komunikat != null)
            {
                if (this._oknoInformacyjne.Komunikat.Id > 0)
                {
                    this._konfiguracjaUzytkownika.WyswietloneKomunikaty.WyswietlenieZarejestruj(this._oknoInformacyjne.Komunikat, DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Pokazuje okno informacyjne o wersji programu, jeżeli ustawienie w rejestrze na to pozwala
        /// </summary>
        /// <returns></returns>
        private bool PokazInformacjeOWersji()
        {
            // Returns true only when the dialog was actually shown: Flaga1 must be off, the
            // current time must be before the fixed date compared below, and activation info must
            // report an outdated version. Every other case returns false with no UI.
            bool toReturn = false;

            OknoStartoweInfoPdf o = null;

            if (this._obslugaRejestru.Flaga1)
            {
                toReturn = false;
            }
            else if (DateTime.Compare(DateTime.Now, new DateTime(2014, 6, 19)) >= 0)
            {
                toReturn = false;
            }
            else if (this._aktywacjaAplikacjiInfo != null && this._aktywacjaAplikacjiInfo.WersjaNieaktualna)
            {
                // Shown modally with this window as owner, so the caller waits until the user
                // closes it.
                o = new OknoStartoweInfoPdf(this._obslugaRejestru);
                o.Owner = this;
                o.ShowDialog();

                toReturn = true;
            }
            return toReturn;
        }

        #endregion

        #region Metody.Konwersje Slownika

        private void ZnajdzKontrahentowZBledami(out List<Kontrahent> kontrahenciZBledami)
        {
            // A fresh list on every call; its entities were loaded by a session that is disposed
            // when the scan ends.
            kontrahenciZBledami = new List<Kontrahent>();

            using (ISession session = NHibernateSessionManager.Instance.GetSession())
            {
                foreach (Kontrahent kontrahent in Kontrahent.Lista(session))
                {
                    // A contractor with at least one validation message is added once; the
                    // Contains check relies on Kontrahent's equality.
                    List<string> bledy = SessionHelper.Validate(kontrahent).Select(b => b.Message).ToList();

                    if (bledy != null && bledy.Any() && !kontrahenciZBledami.Contains(kontrahent))
                    {
                        kontrahenciZBledami.Add(kontrahent);
                    }
                }
            }
        }

        public StatusOperacji.Status BazaKontrahentowKonwertuj(OknoBazaKontrahentow oknoBazaKontrahentow, bool wymusKonwersje, bool zapiszKopie)
        {
            // Starts as a failure and stays so when the dictionaries are missing.
            StatusOperacji.Status wynikKonwersji = new StatusOperacji.Status(false);
            bool slownikZawieraNowePozycje = false;
            List<Kontrahent> listaKontrahentowBledow;

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // All three dictionary kinds must exist; if any is missing, no conversion runs and
                // it is marked done with status 0.
                slownikZawieraNowePozycje = SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaZakupu) &&
                                        SlownikHelper.DictionaryExist(session, RodzajSlownika.Usluga) &&
                                        SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaSprzedazy);
            }

            if (slownikZawieraNowePozycje)
            {
                this.ZnajdzKontrahentowZBledami(out listaKontrahentowBledow);

                if (listaKontrahentowBledow != null && listaKontrahentowBledow.Any())
                {
                    // The window is flagged only when this pre-scan finds faulty contractors; a
                    // null window is skipped.
                    oknoBazaKontrahentow?.KontrahentDoPoprawieniaUstaw();
                }

                wynikKonwersji = this.BazaKontrahentowKonwertuj(wymusKonwersje, zapiszKopie, listaKontrahentowBledow);
            }
            else
            {
                // Done 1 with status 0 means the flag-checking overload will not try again unless
                // forced.
                SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
                SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);

                OdswiezOknoBazyKontrahentow();
            }

            return wynikKonwersji;
        }

        public void BazaKontrahentowKonwertuj(bool wymusKonwersje, bool zapiszKopie)
        {
            bool slownikZawieraNowePozycje = false;
            bool wymaganaKonwersja = false;
            List<Kontrahent> listaKontrahentowBledow;

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                slownikZawieraNowePozycje = SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaZakupu) &&
                                        SlownikHelper.DictionaryExist(session, RodzajSlownika.Usluga) &&
                                        SlownikHelper.DictionaryExist(session, RodzajSlownika.KategoriaSprzedazy);

                // Example: a stored value of 1 with wymusKonwersje false gives false, and the
                // method returns before any work; a stored 0 or a forced call continues.
                wymaganaKonwersja = SettingsHelper.ConvertedToNewDictionaryValuesV1Get() == 0 || wymusKonwersje;
            }

            if (!wymaganaKonwersja)
            {
                return;
            }

            if (slownikZawieraNowePozycje)
            {
                this.ZnajdzKontrahentowZBledami(out listaKontrahentowBledow);
                // The worker's status is dropped here; the worker reports errors to the user
                // itself.
                this.BazaKontrahentowKonwertuj(wymusKonwersje, zapiszKopie, listaKontrahentowBledow);
            }
            else
            {
                SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
                SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);

                OdswiezOknoBazyKontrahentow();
            }
        }

        public StatusOperacji.Status BazaKontrahentowKonwertuj(bool wymusKonwersje, bool zapiszKopie, List<Kontrahent> kontrahenciZBledamiLista)
        {
            StatusOperacji.Status wynik = new StatusOperacji.Status(false);
            try
            {
                // A forced run resets the status to 0 first, so a run that then stops on faulty
                // contractors leaves status 0.
                if (wymusKonwersje)
                {
                    SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);
                }

                StatusOperacji.Status kopiaWynik = new StatusOperacji.Status(true);
                // Without a backup request kopiaWynik stays a success; with one, a failed backup
                // skips the conversion and leaves both settings as they were.
                if (zapiszKopie)
                {
                    kopiaWynik = SaveFileBeforeOperation.Instance.DatabaseBackup();
                }

                if (kopiaWynik.Success)
                {
                    // Rescans after the backup and overwrites the list passed in, so the result
                    // reflects the database at this moment.
                    this.ZnajdzKontrahentowZBledami(out kontrahenciZBledamiLista);

                    // The converter runs even when faulty contractors exist; in that case its
                    // status is not inspected, because the error list takes precedence below.
                    var status = KonwertowanieSlownikaProText.Instance.UtworzKonwerter().RobTo();

                    // With faulty contractors, wynik stays false and the settings are left to the
                    // warning dialog. Otherwise the converter decides: success gives status 1 and
                    // done 1, failure shows the error and gives status 0 and done 1.
                    if (kontrahenciZBledamiLista != null && kontrahenciZBledamiLista.Any())
                    {
                        this.PokazKomunikatKontrahenciZBledami(kontrahenciZBledamiLista);
                    }
                    else if (status.Success)
                    {
                        wynik.Success = true;
                        SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(1);
                        SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
                    }
                    else
                    {
                        Error.Show(status.Message, status.Details, this);
                        SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);
                        SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
                    }
                }
                else
                {
                    Error.Show(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(47870), this);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the backup, the scan or the converter, ends with
                // status 0 and done 1, so the unforced path will not retry.
                Error.Show(Inne.BladKonwertowanieSlownika, ex.ErrorInfo(), this);
                SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);
                SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
            }

            return wynik;
        }

        /// <summary>
        /// Shows the contractors to be corrected in the contractor database window when it is open.
        /// </summary>
        private void OdswiezOknoBazyKontrahentow()
        {
            // Every owned contractor-database window is told to show its contractors to correct;
            // with none open, nothing happens.
            foreach (OknoBazaKontrahentow okno in OwnedWindows.OfType<OknoBazaKontrahentow>())
                okno.KontrahentDoPoprawieniaUstaw();
        }

        /// <summary>
        /// Writes the contractors that fail validation, each with its messages, to a PDF file in the temporary folder.
        /// </summary>
        private void ZapiszKontrahentowDoPdf(ZapiszDoPdfEntity plik, List<Kontrahent> kontrahenci)
        {
            // A new GUID name on each call means each export writes a separate file in the
            // temporary folder, and nothing here deletes it.
            plik.sciezkaPlik = System.IO.Path.Combine(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa, Guid.NewGuid() + ".pdf");
            plik.Dokument = new Aspose.Pdf.Document();
            var strona = plik.Dokument.Pages.Add();
            foreach (Kontrahent kontrahent in kontrahenci)
            {
                // Example: a blank Nazwa, Imie1 "A", Nazwisko "B" and Nip "123" give the line "A B
                // 123", because blank parts are dropped before joining.
                strona.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(string.Join(" ", new[] { kontrahent.Nazwa, kontrahent.Imie1, kontrahent.Nazwisko, kontrahent.Nip }.Where(t => !string.IsNullOrWhiteSpace(t)))));
                // Validation runs again, so the messages are those at export time, each indented
                // under its contractor.
                foreach (string blad in SessionHelper.Validate(kontrahent).Select(b => b.Message))
                    strona.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment("  - " + blad));
            }
            // The caller disposes Dokument after this save.
            plik.Dokument.Save(plik.sciezkaPlik);
        }

        /// <summary>
        /// A process that runs the operation elevated: "openWithProcess" is the system's "Open with" choice for the file
        /// given in the arguments.
        /// </summary>
        private static Process CreateElevatedProcessWithProvidedArguments(string operacja, string argumenty)
        {
            // rundll32 calls shell32's OpenAs_RunDLL with the given arguments; shell execution
            // with the runas verb asks Windows to elevate before the "Open with" dialog appears.
            var startInfo = new ProcessStartInfo("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + argumenty) { UseShellExecute = true, Verb = "runas" };
            return new Process { StartInfo = startInfo };
        }

        private void PokazKomunikatKontrahenciZBledami(List<Kontrahent> kontrahenciZBledami)
        {
            MessageParameters i = new MessageParameters();
            // The window is created before its parameters are filled in, because the Click handler
            // needs it to set DialogResult on failure.
            var messageWindow = new WPFMessages.Windows.MessageWindow(i);

            TextBlock o = new TextBlock();
            o.TextWrapping = System.Windows.TextWrapping.Wrap;
            o.Inlines.Add(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(48040));

            Button p = new Button();
            p.Content = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(48318);
            p.Height = 23;
            p.Width = 150;
            // A click builds the PDF, disposes the document once it is saved, then opens the file
            // through the shell with the verb set below.
            p.Click += new RoutedEventHandler((object sender, RoutedEventArgs args) =>
            {
                ZapiszDoPdfEntity s = new ZapiszDoPdfEntity();
                this.ZapiszKontrahentowDoPdf(s, kontrahenciZBledami);
                s.Dokument.Dispose();

                ProcessStartInfo ps = new ProcessStartInfo(s.sciezkaPlik);
                ps.UseShellExecute = true;
                ps.Verb = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(48198);

                try
                {
                    bool root;
                    WindowsIdentity identity = null;
                    WindowsPrincipal principal = null;

                    try
                    {
                        // Any failure to read the current identity counts as not administrator;
                        // the identity is disposed either way.
                        identity = WindowsIdentity.GetCurrent();
                        principal = new WindowsPrincipal(identity);
                        root = principal.IsInRole(WindowsBuiltInRole.Administrator);
                    }
                    catch(Exception)
                    {
                        root = false;
                    }
                    finally
                    {
                        if(identity != null)
                        {
                            identity.Dispose();
                        }
                    }

                    // Administrators open the file directly with the verb; everyone else gets the
                    // elevated "Open with" dialog for the quoted path.
                    if (root)
                    {
                        Process.Start(ps);
                    }
                    else
                    {
                        var argument = $"\"{s.sciezkaPlik}\"";

                        var process = CreateElevatedProcessWithProvidedArguments("openWithProcess", argument);

                        process.Start();
                    }
                }
                catch(Exception ex)
                {
                    // Marks the dialog result false, so the check after ShowDialog treats this
                    // like a dismissal.
                    messageWindow.DialogResult = false;

                    Error.Show(Inne.BladOtwarciaPlikuPdf, ex.ErrorInfo(), this);
                    return;
                }
            });

            // The owner is the application's main window, which need not be this window.
            i.OwnerWindow = System.Windows.Application.Current.MainWindow;
            i.WindowType = WindowType.Warning;
            i.Title = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(47600);
            i.MessageContent = o;
            i.AddButton(p);
            messageWindow.ShowDialog();

            // Any result other than true, such as closing the window or a failed PDF open, marks
            // the conversion done with status 0.
            if (messageWindow.DialogResult is null || ( messageWindow.DialogResult.HasValue && !messageWindow.DialogResult.Value ))
            {
                using var session = NHibernateSessionManager.Instance.GetSession();

                SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1);
                SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0);
            }
        }
        #endregion
        #endregion
    }
}

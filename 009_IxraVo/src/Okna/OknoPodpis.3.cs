using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using IxraVo.Klasy;
using IxraVo.JPK.Entities;
using IxraVo.JPK.Entities.DocumentStatus;
using DostawcaDrukowProject.Calculations.Interfaces;
using StatusOperacji;
using IxraVo.JPK.Enums;
using BazaKontrahentowProject.Helpers;
using BazaKontrahentowProject;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis : Window
    {
        /// <summary>
        /// Sprawdzanie statusu wysłanego dokumentu i pobieranie UPO
        /// </summary>
        /// <param name="plikUpo"></param>
        /// <param name="firstTimeSending"></param>
        private async void SprawdzStatus(string plikUpo, bool firstTimeSending)
        {
            // Runs on the UI thread as async void; the only awaits are the status request and the
            // archiving, and every other step, including the pause between attempts, blocks the
            // window while it runs.
            try
            {
                bool ponawiaj = true;
                int proba = 1;
                int kodStatusu = 0;
                string opisStatusu = string.Empty;
                string wpisLogu = string.Empty;
                StatusResponseOK odpowiedzOk = null;
                bool sprawdzacStatus = false;

                // On a first send the check can be skipped by a setting; a repeat check is always
                // done. When sprawdzacStatus stays false no request is made and the final else
                // branch runs.
                if (firstTimeSending)
                {
                    if (!this.ustawieniaWysylki.CzyPominacSprawdzanieStatusu)
                    {
                        sprawdzacStatus = true;
                    }
                }
                else
                {
                    sprawdzacStatus = true;
                }

                if (sprawdzacStatus)
                {
                    KlientUslugi klient;
                    // A failed status or a null client ends the method at once, before the log is
                    // written and without restoring the cursor or the buttons.
                    Status status = this.UtworzKlienta(this.ustawieniaWysylki.AdresUslugi, out klient);
                    if (!status.Success)
                    {
                        WPFMessages.Error.Show("", status.Message, this);
                        return;
                    }
                    if (klient == null)
                    {
                        WPFMessages.Error.Show("", "", this);
                        return;
                    }

                    // proba counts attempts from 1, so with NumberOfTriesSendingToEDeclarations =
                    // 5 at most five requests are made; a value of 0 or less skips the loop and
                    // leaves kodStatusu at 0.
                    while (proba <= this.ustawieniaWysylki.NumberOfTriesSendingToEDeclarations)
                    {
                        this.StatusOdpowiedzi = string.Concat(new string[]
                        {
                            this.StatusOdpowiedzi,
                            Environment.NewLine,
                            "",
                            proba.ToString(),
                            "",
                            this.ustawieniaWysylki.NumberOfTriesSendingToEDeclarations.ToString(),
                            ""
                        });

                        // Only the network call runs on a worker thread; the client's response
                        // parsing and everything after it run back on the UI thread.
                        string odpowiedz = await TaskEx.Run<string>(() => this.PobierzStatusDokumentu(klient));
                        ProcessedResponse wynik = klient.PrzetworzOdpowiedz(odpowiedz);

                        if (wynik == null || wynik.Response == null)
                        {
                            // A missing or empty response is recorded with code -1 and stops the
                            // loop, like a 400 or 500 reply.
                            this.ZapiszWynikZapytania(RequestType.STATUS, -1, "", null);
                            ponawiaj = false;
                        }
                        else if (wynik.Response is StatusResponseBadRequest)
                        {
                            StatusResponseBadRequest bladZapytania = wynik.Response as StatusResponseBadRequest;
                            StringBuilder bledy = new StringBuilder(string.Empty);
                            if (bladZapytania.Errors != null && bladZapytania.Errors.Any())
                            {
                                bledy.Append(Environment.NewLine);
                                foreach (string blad in bladZapytania.Errors)
                                {
                                    bledy.Append(string.Concat("", blad));
                                }
                            }
                            ponawiaj = false;
                            this.ZapiszWynikZapytania(RequestType.STATUS, 400, bladZapytania.Message, bledy.ToString());
                        }
                        else if (wynik.Response is InternalServerError)
                        {
                            InternalServerError bladSerwera = wynik.Response as InternalServerError;
                            this.ZapiszWynikZapytania(RequestType.STATUS, 500, bladSerwera.Message, null);
                            ponawiaj = false;
                        }

                        if (!ponawiaj)
                        {
                            // Pushing proba past the limit is how every terminal case leaves the
                            // while loop; there is no break.
                            proba = this.ustawieniaWysylki.NumberOfTriesSendingToEDeclarations + 1;
                        }

                        if (ponawiaj)
                        {
                            // Any response type other than the handled error types and
                            // StatusResponseOK also ends up with -1 and stops.
                            odpowiedzOk = wynik.Response as StatusResponseOK;
                            if (odpowiedzOk == null)
                            {
                                this.ZapiszWynikZapytania(RequestType.STATUS, -1, "", null);
                                ponawiaj = false;
                            }
                            else
                            {
                                kodStatusu = odpowiedzOk.Code;
                                opisStatusu = odpowiedzOk.Description;
                                // The code is copied to obslugaDeklaracji before any check, so
                                // even a 0 or negative code reaches it, while the stored document
                                // and the log line change only for codes above 0.
                                this.obslugaDeklaracji.KodStatusu = kodStatusu;

                                // The receipt is written to plikUpo with an XmlResolver of null,
                                // so no external resources are fetched while parsing. Malformed
                                // XML throws and goes to the catch block.
                                if (!string.IsNullOrEmpty(odpowiedzOk.Upo))
                                {
                                    XmlDocument dokumentUpo = new XmlDocument();
                                    dokumentUpo.XmlResolver = null;
                                    dokumentUpo.LoadXml(odpowiedzOk.Upo);
                                    dokumentUpo.Save(plikUpo);
                                }

                                if (kodStatusu > 0)
                                {
                                    wpisLogu = string.Concat("", kodStatusu.ToString(), "", opisStatusu);
                                    this.Dokument.KodStatusu = kodStatusu;
                                    this.Dokument.StatusPrzetworzenia = opisStatusu;
                                    DokumentZarzadzanie.DokumentEdycja(this.obslugaDeklaracji);
                                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, wpisLogu);
                                }

                                // An attempt is counted only after an OK response; codes above 399
                                // or the configured success code end the loop at once.
                                proba++;
                                if (kodStatusu > 399)
                                {
                                    proba = this.ustawieniaWysylki.NumberOfTriesSendingToEDeclarations + 1;
                                }
                                if (kodStatusu == WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                                {
                                    proba = this.ustawieniaWysylki.NumberOfTriesSendingToEDeclarations + 1;
                                    // This sending time is provisional; when a receipt is read
                                    // below, DataWyslania is replaced by its DataWplywu.
                                    this.Dokument.DataWyslania = new DateTime?(DateTime.Now);
                                }

                                // With no receipt yet the thread sleeps before the next attempt,
                                // so a long OdstepMiedzyZapytaniami freezes the window for that
                                // long on each pass.
                                if (string.IsNullOrEmpty(odpowiedzOk.Upo))
                                {
                                    System.Threading.Thread.Sleep(WzoryDrukowUstawienia.Ustawienia.OdstepMiedzyZapytaniami);
                                }
                                else
                                {
                                    // The receipt path is DeclarationsPath / taxpayer id /
                                    // PrefiksPlikuUpo + taxpayer id, so repeated receipts for the
                                    // same taxpayer go to the same file name.
                                    string sciezkaUpo = Path.Combine(
                                        this.ustawieniaWysylki.DeclarationsPath,
                                        this.obslugaDeklaracji.IdentyfikatorPodatnika,
                                        string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksPlikuUpo, this.obslugaDeklaracji.IdentyfikatorPodatnika, ""));

                                    if (IxraVo.Klasy.Narzedzia.ZapiszUpo(odpowiedzOk.Upo, sciezkaUpo))
                                    {
                                        // The saved file is read back to decide whether the
                                        // receipt is official and to take its date of receipt; a
                                        // null result only shows a notice, and the document is
                                        // still saved with the current code.
                                        IEdeklaracjeUpo upo = this.dostawcaUpo.UrzedowePotwierdzenieOdbioru(sciezkaUpo, NHibernateSessionManager.Instance);
                                        if (upo != null)
                                        {
                                            if (upo.CzyUrzedowe)
                                            {
                                                this.Dokument.StatusPrzetworzenia = "";
                                            }
                                            else
                                            {
                                                this.Dokument.StatusPrzetworzenia = "";
                                            }
                                        }
                                        else
                                        {
                                            WPFMessages.Information.Show("", this);
                                        }

                                        this.Dokument.KodStatusu = kodStatusu;
                                        if (upo != null)
                                        {
                                            this.Dokument.DataWyslania = upo.DataWplywu;
                                        }
                                        DokumentZarzadzanie.ZapiszDokument(this.Dokument);
                                    }
                                    else
                                    {
                                        WPFMessages.Information.Show("", this);
                                    }
                                }
                            }
                        }
                    }
                }

                // Completion needs all three: the success code, an OK response, and a non-empty
                // receipt in that last response. The success code without a receipt falls into the
                // status explanation branch.
                if (kodStatusu == WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu && odpowiedzOk != null && !string.IsNullOrEmpty(odpowiedzOk.Upo))
                {
                    // The reference number goes to the clipboard before archiving, so it is
                    // available even if archiving fails or the window closes.
                    this.ZakonczPobieranieUpo();
                    Clipboard.SetDataObject(this.Dokument.NrReferencyjny);
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();

                    // An empty Guid from archiving closes the window; any other value moves to
                    // step 7.
                    this.identyfikatorKopii = await new ArchiwizatorDeklaracji(this.polaczenieMagazynu).ArchiwizujAsync(
                        this.ustawieniaWysylki,
                        this.dostawcaUpo,
                        this.ustawieniaFormularza,
                        this.obslugaDeklaracji,
                        this.ustawieniaPodpisu,
                        this.ustawieniaWydruku);

                    if (this.identyfikatorKopii != Guid.Empty)
                    {
                        this.TabControlKrokiWysylki.SelectedItem = this.TabKrok7;
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else if (sprawdzacStatus)
                {
                    string komunikat = string.Empty;
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");

                    // Codes below the success code, except 120, are treated as still in progress;
                    // 0 here means no OK response was received at all.
                    if (kodStatusu < WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu && kodStatusu != 120)
                    {
                        string opisKodu = "";
                        switch (kodStatusu)
                        {
                            case 100:
                                komunikat = string.Concat("", opisKodu);
                                break;
                            case 101:
                                komunikat = string.Concat("", opisKodu);
                                break;
                            case 102:
                                komunikat = "";
                                break;
                            case 110:
                                komunikat = string.Concat("", opisKodu);
                                break;
                            default:
                                komunikat = string.Concat("", Environment.NewLine, opisKodu);
                                break;
                        }
                        WPFMessages.Information.Show(komunikat, this);
                    }

                    // 120 and 300 to 399 show a detail message and change the send button's text.
                    // A code between 300 and 399 without its own case keeps the previous message,
                    // which may be the empty starting value.
                    if (kodStatusu == 120 || (kodStatusu > 299 && kodStatusu < 400))
                    {
                        string szczegoly = string.Concat(Environment.NewLine, Environment.NewLine, "");
                        switch (kodStatusu)
                        {
                            case 120:
                            case 301:
                                komunikat = string.Concat("", szczegoly);
                                break;
                            case 300:
                                komunikat = "";
                                break;
                            case 302:
                                komunikat = string.Concat("", szczegoly);
                                break;
                            case 303:
                                komunikat = string.Concat("", szczegoly);
                                break;
                        }
                        this.ButtonWyslijTekst = "";
                        WPFMessages.Information.Show(komunikat, this);
                    }

                    // Codes above 399 are handed to ObsluzBladPrzetwarzania; they also ended the
                    // loop early above.
                    if (kodStatusu > 399)
                    {
                        this.ObsluzBladPrzetwarzania();
                    }
                }
                else
                {
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();
                    this.ButtonWyslijTekst = "";
                }

                // wpisLogu holds only the last positive code and its description, so an empty
                // entry is logged when no such code arrived.
                IxraVo.Klasy.Narzedzia.ZapiszLog(this.obslugaDeklaracji.IdentyfikatorPodatnika, wpisLogu);
                this.Cursor = Cursors.Arrow;
                this.CzyPokazacPrzyciskWysylki = true;
                this.CzyPokazacPrzyciskZamknij = true;
            }
            catch (Exception ex)
            {
                // Any failure, including in archiving or saving the receipt, resets the cursor and
                // shows Close but does not show the send button again. The error is shown over the
                // main window.
                this.Cursor = Cursors.Arrow;
                this.CzyPokazacPrzyciskZamknij = true;
                WPFMessages.Error.Show("", ex.Message, Application.Current.MainWindow);
            }
        }
    }
}

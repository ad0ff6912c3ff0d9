/*
 * Checks the processing status of a document that has already been sent, and turns the reply into
 * a stored status, a saved UPO receipt and messages for the user. It first decides whether to
 * check at all and loads the sending client from the saved sending markers. It then asks for the
 * status up to a configured number of times. Each OK reply updates Dokument, is stored through
 * DokumentZarzadzanie.DokumentEdycja and adds text to StatusOdpowiedzi. The code and reply from
 * the last OK attempt then decide the final step: import the UPO and move to step 7, show an
 * informational message by code range, or only update the text when no check was made. The
 * document must already carry its NrReferencyjny, because every request is made with it.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Threading.Tasks;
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
        private async Task SprawdzStatus(string plikUpo, bool firstTimeSending)
        {
            // Runs on the UI thread; the only awaits are the status request and the UPO import,
            // and every other step, including the pause between attempts, blocks the window while
            // it runs.
            try
            {
                // ponawiaj starts true and is never set back to true once it turns false, so a
                // single non-OK reply ends all further retries.
                bool ponawiaj = true;
                int proba = 1;
                // kodStatusu and odpowiedzOk keep their values from the last OK reply and drive
                // the branch after the loop; kodStatusu stays 0 if no OK reply arrives.
                int kodStatusu = 0;
                string opisStatusu = string.Empty;
                // Holds only the latest code-and-description line and is passed to the log at the
                // end, even if it is still empty.
                string wpisLogu = string.Empty;
                StatusResponseOK odpowiedzOk = null;
                bool sprawdzacStatus = false;

                // Later calls always check the status; right after the first send, the check runs
                // only when the setting does not disable fetching the UPO.
                if (firstTimeSending)
                {
                    if (!this._ustawieniaEDeklaracje.DisableGettingUpoAfterSending)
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
                    IxraVo.JPK.Classes.JpkDocumentToolsForSending klient;
                    // The client comes back through the out parameter; on a failed status or a
                    // null client the method returns here, before the cursor and button flags at
                    // the end are touched.
                    Status status = this.WczytajZnacznikiWysylki(this._ustawieniaEDeklaracje.GetDeclarationsPath(), out klient);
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

                    // proba starts at 1, so a limit of 3 allows at most three requests; a limit of
                    // 0 or less sends none and leaves kodStatusu at 0. Stopping cases push proba
                    // past the limit instead of breaking, so the rest of the current pass still
                    // runs.
                    while (proba <= this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations)
                    {
                        // Each attempt adds a line to the status text with the attempt number and
                        // the configured limit.
                        this.StatusOdpowiedzi = string.Concat(new string[]
                        {
                            this.StatusOdpowiedzi,
                            Environment.NewLine,
                            "",
                            proba.ToString(),
                            "",
                            this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations.ToString(),
                            ""
                        });

                        // Only the network call runs on a pool thread; the reply is parsed back on
                        // the UI thread after the await.
                        string odpowiedz = await TaskEx.Run<string>(() => klient.SendDocumentGetStatus(this.Dokument.NrReferencyjny));
                        ProcessedResponse wynik = klient.StatusProcessResponse(odpowiedz);

                        // A missing result or response is reported with code -1 and ends the
                        // retries.
                        if (wynik == null || wynik.Response == null)
                        {
                            this.ObsluzOdpowiedz(RequestType.STATUS, -1, "", null);
                            ponawiaj = false;
                        }
                        else if (wynik.Response is StatusResponseBadRequest)
                        {
                            // Each error string is appended after one leading new line and passed
                            // with code 400 and the response message.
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
                            this.ObsluzOdpowiedz(RequestType.STATUS, 400, bladZapytania.Message, bledy.ToString());
                        }
                        else if (wynik.Response is InternalServerError)
                        {
                            InternalServerError bladSerwera = wynik.Response as InternalServerError;
                            this.ObsluzOdpowiedz(RequestType.STATUS, 500, bladSerwera.Message, null);
                            ponawiaj = false;
                        }

                        // Pushing proba past the limit ends the loop once this pass finishes, and
                        // skips the OK handling below.
                        if (!ponawiaj)
                        {
                            proba = this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations + 1;
                        }

                        if (ponawiaj)
                        {
                            // Any response type other than the three handled above and
                            // StatusResponseOK is also reported as -1 and ends the retries.
                            odpowiedzOk = wynik.Response as StatusResponseOK;
                            if (odpowiedzOk == null)
                            {
                                this.ObsluzOdpowiedz(RequestType.STATUS, -1, "", null);
                                ponawiaj = false;
                            }
                            else
                            {
                                kodStatusu = odpowiedzOk.GetCode();
                                opisStatusu = odpowiedzOk.Description;
                                // The code is copied to the document before any check, so
                                // even a 0 or negative code reaches it, while the stored document
                                // and the log line change only for codes above 0.
                                this.Dokument.KodStatusu = kodStatusu;

                                if (!string.IsNullOrEmpty(odpowiedzOk.Upo))
                                {
                                    // With XmlResolver set to null, external entities are not
                                    // resolved while loading. Malformed UPO XML throws from
                                    // LoadXml and goes to the outer catch.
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
                                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, wpisLogu);
                                }

                                // proba grows only on OK replies. Example: with a limit of 5 and
                                // code 150 each time, five requests are made. A code above 399
                                // ends the loop. The success code ends it too and stamps
                                // DataWyslania with local time, which the UPO branch may replace
                                // with DataWplyniecia.
                                proba++;
                                if (kodStatusu > 399)
                                {
                                    proba = this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations + 1;
                                }
                                if (kodStatusu == WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                                {
                                    proba = this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations + 1;
                                    this.Dokument.DataWyslania = new DateTime?(DateTime.Now);
                                }

                                // Without a UPO the UI thread sleeps for the configured interval,
                                // also on the pass that ends the loop.
                                if (string.IsNullOrEmpty(odpowiedzOk.Upo))
                                {
                                    System.Threading.Thread.Sleep(WzoryDrukowUstawienia.Ustawienia.OdstepMiedzyZapytaniami);
                                }
                                else
                                {
                                    // The receipt path is DeclarationsPath / document Uid /
                                    // PrefiksPlikuUpo + Uid, where the UPO import reads it.
                                    string sciezkaUpo = Path.Combine(
                                        this._ustawieniaEDeklaracje.GetDeclarationsPath(),
                                        this.Dokument.Uid,
                                        string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksPlikuUpo, this.Dokument.Uid, ".xml"));

                                    // The receipt is read through _upoProvider only if saving the
                                    // XML file succeeded. Przyjeto chooses between two status
                                    // descriptions. A null result shows a message, and the
                                    // document is still stored with its code.
                                    if (IxraVo.Klasy.Narzedzia.ZapiszPlikXml(odpowiedzOk.Upo, sciezkaUpo))
                                    {
                                        IEdeklaracjeUpo upo = this._upoProvider.UrzedowePotwierdzenieOdbioru(sciezkaUpo, NHibernateSessionManager.Instance);
                                        if (upo != null)
                                        {
                                            if (upo.Przyjeto)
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

                                        // The document is stored a second time here, so the
                                        // description chosen from the UPO and its arrival date are
                                        // persisted.
                                        this.Dokument.KodStatusu = kodStatusu;
                                        if (upo != null)
                                        {
                                            this.Dokument.DataWyslania = upo.DataWplyniecia;
                                        }
                                        DokumentZarzadzanie.DokumentEdycja(this.Dokument);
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

                // The import needs both the success code and a non-empty UPO in the last OK reply.
                // A success code without a UPO falls into the next branch.
                if (kodStatusu == WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu && odpowiedzOk != null && !string.IsNullOrEmpty(odpowiedzOk.Upo))
                {
                    // The reference number goes to the clipboard before the UPO import, so it is
                    // available even if the import fails or the window closes.
                    this.Dokument.OdebranoDokument = true;
                    Clipboard.SetDataObject(this.Dokument.NrReferencyjny);
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();

                    // An empty Guid from the UPO import closes the window; any other value moves to
                    // step 7.
                    this.GuidUpo = await new Eksport(this._applicationInfo).ExportAndImportUPOToInternalPackage(
                        this._ustawieniaEDeklaracje,
                        this._upoProvider,
                        this._package,
                        this.Dokument,
                        this._aplikacjaJestKomercyjna,
                        this._packageFormsManipulator);

                    if (this.GuidUpo != Guid.Empty)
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
                    // Reached when the status was checked but the reply did not bring success with
                    // a UPO, including when no OK reply arrived and kodStatusu is 0.
                    string komunikat = string.Empty;
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");

                    // Codes 100, 101, 102 and 110 get their own message text; any other code below
                    // the success code except 120 gets the default text. Code 120 is handled with
                    // the 3xx codes below.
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

                    // 120 and 301 share one message; 300, 302 and 303 have their own. Another code
                    // in 300–399, such as 304, keeps whatever komunikat already held. This branch
                    // also changes the send button text.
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

                    // Codes above 399 are handed to ObsluzOdrzucenieDokumentu; they also ended the
                    // loop early above.
                    if (kodStatusu > 399)
                    {
                        // ObsluzOdrzucenieDokumentu is called on the UI thread after any
                        // informational messages above have been shown.
                        this.ObsluzOdrzucenieDokumentu();
                    }
                }
                else
                {
                    // Used when the check was skipped after the first send; the status text is
                    // extended and the send button text is reset, with no request made.
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();
                    this.ButtonWyslijTekst = "";
                }

                // Every path that gets here writes the log under the taxpayer identifier, using
                // the last code-and-description line.
                IxraVo.Klasy.Narzedzia.ZapiszLog(this.Dokument.IdentyfikatorPodatnika, wpisLogu);
                this.Cursor = Cursors.Arrow;
                // Both the send and close buttons are shown again only on normal completion; the
                // early returns before the loop do not reach this point.
                this.CzyPokazacPrzyciskWysylki = true;
                this.CzyPokazacPrzyciskZamknij = true;
            }
            catch (Exception ex)
            {
                // Any failure, including in the UPO import or saving the receipt, resets the cursor and
                // shows Close but does not show the send button again. The error is shown over the
                // main window.
                this.Cursor = Cursors.Arrow;
                this.CzyPokazacPrzyciskZamknij = true;
                WPFMessages.Error.Show("", ex.Message, Application.Current.MainWindow);
            }
        }
    }
}

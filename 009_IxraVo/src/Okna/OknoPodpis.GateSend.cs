    /*
     * Sends a document to the e-declarations gateway and then polls for its official receipt of
     * acceptance (UPO), driving the signing window's status text, buttons and tabs as it goes.
     * WyslijEDokumentStep2 first checks the gateway connection. It then either reuses the stored
     * status code of a document that already has a reference number, or sends the document by
     * signature type on a background task and writes the returned code, reference number and
     * description back to the document and the package. The resulting code decides whether the
     * receipt is polled, how many tries run and which outcome follows: receipt export, a warning,
     * an information message, or the rejection handling in ObsluzOdrzucenieDokumentu. The cursor
     * and buttons are locked while this runs and restored at the end.
     */
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Xml;
    using BazaKontrahentowProject;
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Helpers;
    using DostawcaDrukowProject;
    using DostawcaDrukowProject.Calculations.Interfaces;
    using IxraVo.eDeklaracjeWebService;
    using IxraVo.Klasy;
    using Nordazo.InternetConnection;
    using Nordazo.XmlTools;
    using NHibernate;
    using WPFMessages;
    using WzoryDrukowUstawienia;

    namespace IxraVo.Okna
    {
        public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged
        {
            /// <summary>
            /// Send results are written to this.Dokument, while the service calls, paths and
            /// receipt polling use the dokument parameter. firstTimeSending only matters together
            /// with the DisableGettingUpoAfterSending setting: when both hold, a send that returns
            /// 102 or 200–399 skips polling.
            /// </summary>
            private async Task WyslijEDokumentStep2(Dokument dokument, bool firstTimeSending)
            {
                // The connection is checked before the cursor and buttons change, so the early
                // return leaves the window usable without restoring anything.
                var statusPolaczenia = ConnectionChecker.Instance.CheckConnection(new GateService().Url);
                if (!statusPolaczenia.Success)
                {
                    Narzedzia.ShowEDeclarationsConnectionError(this, statusPolaczenia.Details);
                    return;
                }

                bool sprawdzajStatus = false;
                this.Cursor = Cursors.Wait;
                // Both buttons stay hidden until the last lines of the method, so the user cannot
                // start a second send or close the window while the awaits run.
                this.CzyPokazacPrzyciskWysylki = false;
                this.CzyPokazacPrzyciskZamknij = false;
                this.StatusOdpowiedzi = string.Empty;
                this.StatusOdpowiedzi = string.Concat(new string[] { Environment.NewLine, "", new GateService().Url, Environment.NewLine, "", this.Dokument.TypPodpisu.ToString() });

                string katalog = this._ustawieniaEDeklaracje.GetDeclarationsPath();
                // The receipt is later saved to this path, under the document's folder in the
                // declarations directory.
                string sciezkaUpo = Narzedzia.TworzSciezke(katalog, dokument.Uid, string.Concat(Ustawienia.PrefiksUpo, dokument.Uid, ".xml"));
                int numerProby = 1;
                int kodStatusu = 0;
                string opisStatusu = string.Empty;
                string opisOdpowiedzi = string.Empty;

                // A reference number means the document was already sent, so nothing is sent again
                // and the stored code decides the polling. A null or empty number leads to a new
                // send chosen by signature type.
                if (this.Dokument.NrReferencyjny != null && this.Dokument.NrReferencyjny != string.Empty)
                {
                    kodStatusu = this.Dokument.KodStatusu;
                }
                else
                {
                    switch (dokument.TypPodpisu)
                    {
                        // Type 1 sends the document unsigned, together with a separately prepared
                        // file of authorizing data.
                        case 1:
                            try
                            {
                                string sciezkaDanychAutoryzujacych = Narzedzia.TworzSciezke(katalog, dokument.Uid, string.Concat(Ustawienia.PrefiksXmlPodpisanyDaneAutoryzujace, dokument.Uid, ".xml"));
                                // The service call runs on a background task, and the rest of the
                                // method resumes after the await.
                                sendUnsignDocumentResponse odpowiedz = await TaskEx.Run(() => EDeklaracjeWebService.ServiceUnsignDocumentSend(dokument, sciezkaDanychAutoryzujacych));
                                if (odpowiedz != null)
                                {
                                    kodStatusu = odpowiedz.status;
                                    opisStatusu = odpowiedz.statusOpis;
                                    this.Dokument.NrReferencyjny = odpowiedz.refId;
                                    this.Dokument.KodStatusu = kodStatusu;
                                    this.Dokument.StatusPrzetworzenia = opisStatusu;
                                    // The document is saved to the database before the package is
                                    // updated, so the reference number and code are kept even when
                                    // the package updates below fail. Those failures are only
                                    // shown, not rethrown.
                                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);

                                    Eksport xd = new Eksport(this._applicationInfo);
                                    // Writes the new reference number and then the creation date
                                    // into the package. Each step reports its own error, and the
                                    // second runs whatever the first returned.
                                    var result = xd.UzupelnijNumerReferencyjny(this.Dokument, this._package, this._aplikacjaJestKomercyjna);
                                    if (!result.Success)
                                    {
                                        Error.Show("", result.Message, this);
                                    }

                                    var zapisano = xd.UzupelnijDateUtworzenia(this.Dokument, this._package, this._aplikacjaJestKomercyjna);
                                    if (!zapisano.Success)
                                    {
                                        Error.Show("", zapisano.Message, this);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception leaves kodStatusu at 0, which the code below turns
                                // into a warning without polling.
                                Error.Show("Wystąpił błąd.", ex.Message, this);
                            }
                            break;
                        // Types 2 and 4 send a signed file. The path to send comes from the
                        // database, so a session is opened only for that lookup and is disposed
                        // before the send.
                        case 2:
                        case 4:
                            try
                            {
                                string sciezkaPodpisanego = Narzedzia.TworzSciezke(katalog, dokument.Uid, string.Concat(Ustawienia.PrefiksXmlPodpisany, dokument.Uid, ".xml"));
                                string sciezkaPliku = string.Empty;
                                using (ISession sesja = NHibernateSessionManager.Instance.GetSession())
                                {
                                    sciezkaPliku = BazaKontrahentowProject.Entities.Dokument.GetFilePathToSendToDeclarationsService(dokument, katalog, sesja);
                                }

                                // An empty path skips this check. A non-empty path that is neither
                                // a folder nor a file stops the send through the catch below.
                                if (sciezkaPliku != string.Empty && !Directory.Exists(sciezkaPliku) && !File.Exists(sciezkaPliku))
                                {
                                    throw new FileNotFoundException("");
                                }

                                SendDocumentResponse odpowiedz = await TaskEx.Run(() => EDeklaracjeWebService.ServiceSignDocumentSend(dokument, sciezkaPliku, sciezkaPodpisanego));
                                if (odpowiedz != null)
                                {
                                    kodStatusu = odpowiedz.Status;
                                    opisStatusu = odpowiedz.StatusOpis;
                                    this.Dokument.NrReferencyjny = odpowiedz.RefId;
                                    this.Dokument.KodStatusu = kodStatusu;
                                    this.Dokument.StatusPrzetworzenia = opisStatusu;
                                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);

                                    Eksport xd = new Eksport(this._applicationInfo);
                                    var result = xd.UzupelnijNumerReferencyjny(this.Dokument, this._package, this._aplikacjaJestKomercyjna);
                                    if (!result.Success)
                                    {
                                        Error.Show("", result.Message, this);
                                    }

                                    var zapisano = xd.UzupelnijDateUtworzenia(this.Dokument, this._package, this._aplikacjaJestKomercyjna);
                                    if (!zapisano.Success)
                                    {
                                        Error.Show("", zapisano.Message, this);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Error.Show("Wystąpił błąd.", ex.Message, Application.Current.MainWindow);
                            }
                            break;
                    }

                    // Any TypPodpisu other than 1, 2 or 4 sends nothing, and kodStatusu stays
                    // 0.
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                }

                // Reads the code stored on the window's document, so it also covers the path where
                // no send happened and the code came from an earlier one.
                if (this.Dokument.KodStatusu > 0)
                {
                    this.StatusOdpowiedzi = string.Concat(new string[] { this.StatusOdpowiedzi, Environment.NewLine, "", this.Dokument.KodStatusu.ToString(), "", dokument.NrReferencyjny });
                }

                string komunikat = string.Empty;
                // Codes outside 200–399, other than 102, skip polling entirely but still set
                // sprawdzajStatus. The outcome block below then reports them as a warning (below
                // the success code) or as a rejection (400 and above). For example, a failed
                // send leaves kodStatusu 0, which produces a warning with no polling.
                if ((kodStatusu <= 199 || kodStatusu >= 400) && kodStatusu != 102)
                {
                    sprawdzajStatus = true;
                }
                else
                {
                    // Polling is skipped only on a first send when the settings turn off fetching
                    // the receipt after sending. When that happens, sprawdzajStatus stays false
                    // and the first outcome branch below runs.
                    if (!firstTimeSending || !this._ustawieniaEDeklaracje.DisableGettingUpoAfterSending)
                    {
                        sprawdzajStatus = true;
                    }

                    if (sprawdzajStatus)
                    {
                        // Each try asks for the receipt once. The loop ends early by setting
                        // numerProby past the limit rather than by break, so the rest of the
                        // current try still runs. For example, with a limit of 3 and a code of 300
                        // on every try, three requests are made.
                        while (numerProby <= this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations)
                        {
                            this.StatusOdpowiedzi = string.Concat(new string[] { this.StatusOdpowiedzi, Environment.NewLine, "", numerProby.ToString(), "", this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations.ToString(), "" });
                            requestUPOResponse odpowiedzUpo = await TaskEx.Run(() => EDeklaracjeWebService.ServiceGetUPO(dokument));
                            // The receipt status overwrites the send code, so the outcome below
                            // reflects the last poll and not the send.
                            kodStatusu = odpowiedzUpo.status;
                            // The raw receipt is parsed and saved here, and written again below
                            // through Narzedzia.ZapiszPlikXml to a path built the same way before
                            // it is read.
                            if (odpowiedzUpo.upo != null)
                            {
                                XmlDocument dokumentUpo = new XmlDocument();
                                dokumentUpo.LoadXml(odpowiedzUpo.upo);
                                dokumentUpo.Save(sciezkaUpo);
                            }

                            // A code of zero means no status came back, so the document and the
                            // logged text are left as they were.
                            if (kodStatusu > 0)
                            {
                                opisOdpowiedzi = string.Concat("", kodStatusu.ToString(), "", odpowiedzUpo.statusOpis);
                                dokument.KodStatusu = kodStatusu;
                                dokument.StatusPrzetworzenia = odpowiedzUpo.statusOpis;
                                DokumentZarzadzanie.DokumentEdycja(dokument);
                                this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, opisOdpowiedzi);
                            }

                            numerProby = numerProby + 1;
                            // Codes below 200 or above 400 end polling after this try, while 400
                            // itself does not. A send that started polling with 102 therefore gets
                            // a single receipt request if the gateway still answers 102.
                            if (kodStatusu < 200 || kodStatusu > 400)
                            {
                                numerProby = this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations + 1;
                            }

                            // The success code also ends polling and stamps the send date with the
                            // local time. A receipt parsed below replaces that time with its own
                            // receipt date.
                            if (kodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                            {
                                numerProby = this._ustawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations + 1;
                                this.Dokument.DataWyslania = DateTime.Now;
                            }

                            if (odpowiedzUpo.upo != null)
                            {
                                string sciezkaPlikuUpo = Narzedzia.TworzSciezke(katalog, this.Dokument.Uid, string.Concat(Ustawienia.PrefiksUpo, dokument.Uid, ".xml"));
                                if (Narzedzia.ZapiszPlikXml(odpowiedzUpo.upo, sciezkaPlikuUpo))
                                {
                                    // The saved file is read back through the receipt provider. A
                                    // null result shows an error, but the code is still stored and
                                    // the document saved.
                                    IEdeklaracjeUpo upo = this._upoProvider.UrzedowePotwierdzenieOdbioru(sciezkaPlikuUpo, NHibernateSessionManager.Instance);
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
                                        Error.Show("", this);
                                    }

                                    this.Dokument.KodStatusu = kodStatusu;
                                    if (upo != null)
                                    {
                                        this.Dokument.DataWyslania = upo.DataWplyniecia;
                                    }

                                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                                }
                                else
                                {
                                    Warning.Show("", this);
                                }
                            }
                            else
                            {
                                // The pause between tries happens only when no receipt arrived.
                                // The thread sleeps here rather than awaiting.
                                Thread.Sleep(Ustawienia.ZwlokaPomiedzyProbami);
                            }
                        }
                    }
                }

                // Reached only when polling was turned off for a first send that returned 102 or
                // 200–399. The send button's label changes, and a later call with firstTimeSending
                // false polls.
                if (!sprawdzajStatus)
                {
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();
                    this.ButtonWyslijTekst = "";
                }
                else if (kodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                {
                    // On success the reference number goes on the clipboard, and the receipt is
                    // exported and then imported into the internal package.
                    Clipboard.Clear();
                    Clipboard.SetDataObject(this.Dokument.NrReferencyjny);
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    this.TextBlockStatusOdpowiedzi.UpdateLayout();

                    this.GuidUpo = await new Eksport(this._applicationInfo).ExportAndImportUPOToInternalPackage(
                        this._ustawieniaEDeklaracje, this._upoProvider,
                        this._package, this.Dokument, this._aplikacjaJestKomercyjna, this._packageFormsManipulator);

                    // A non-empty GUID means the receipt was imported, so the window moves on to
                    // step 7. Otherwise the window closes.
                    if (this.GuidUpo != Guid.Empty)
                    {
                        this.TabControlKrokiWysylki.SelectedItem = this.TabKrok7;
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.StatusOdpowiedzi = string.Concat(this.StatusOdpowiedzi, Environment.NewLine, "");
                    // This covers codes below the success code, including 102 and failed sends
                    // with code 0.
                    if (kodStatusu < Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                    {
                        if (kodStatusu == 102)
                        {
                            komunikat = "";
                        }
                        else
                        {
                            komunikat = string.Concat("", Environment.NewLine, "");
                        }

                        Warning.Show(komunikat, this);
                    }

                    // Codes 300–399 show an information message chosen by code. Code 300 gets no
                    // details, 301, 302, 303 and 306 append the details text to their own message,
                    // and any other code in the range shows the details alone.
                    if (kodStatusu > 299 && kodStatusu < 400)
                    {
                        string szczegoly = string.Concat(Environment.NewLine, Environment.NewLine, "");
                        switch (kodStatusu)
                        {
                            case 300:
                                komunikat = "";
                                break;
                            case 301:
                                komunikat = string.Concat("", szczegoly);
                                break;
                            case 302:
                                komunikat = string.Concat("", szczegoly);
                                break;
                            case 303:
                            case 306:
                                komunikat = string.Concat("", szczegoly);
                                break;
                            default:
                                komunikat = szczegoly;
                                break;
                        }

                        this.ButtonWyslijTekst = "";
                        Information.Show(komunikat, this);
                    }

                    if (kodStatusu > 399)
                    {
                        this.ObsluzOdrzucenieDokumentu();
                    }
                }

                // Only the last receipt status description is logged. It stays empty when
                // polling was skipped or never returned a positive code.
                Narzedzia.ZapiszLog(dokument.IdentyfikatorPodatnika, opisOdpowiedzi);
                // These lines restore the cursor and buttons on every path past the connection
                // check, including the one that closed the window.
                this.Cursor = Cursors.Arrow;
                this.CzyPokazacPrzyciskWysylki = true;
                this.CzyPokazacPrzyciskZamknij = true;
            }

            /// <summary>
            /// The gateway refused the document (a code of 400 or above, kept in the document): it is marked unsigned,
            /// so that it is corrected, signed and sent again, and saved.
            /// </summary>
            private void ObsluzOdrzucenieDokumentu()
            {
                // Clearing the flag is the only change made on rejection. The code and description
                // were already saved during the send or the polling, or were stored before this
                // call.
                this.Dokument.Podpisano = false;
                DokumentZarzadzanie.DokumentEdycja(this.Dokument);
            }
        }
    }

/*
 * Runs one document submission from this window. It first checks the connection to the address
 * from AdresProxyJPK.GetApiAdres, then loads a sending helper with WczytajZnacznikiWysylki from
 * the declarations folder. Through that helper it runs init upload, signing, blob upload and
 * finish upload. The helper and the init response carry state between the steps: the init response
 * feeds both the blob and finish uploads, and the helper's EncryptedAES value feeds the blob
 * upload. Each stage is written to StatusOdpowiedzi and persisted on this.Dokument through
 * DokumentZarzadzanie.DokumentEdycja, so a later call that sees OdebranoDokument goes straight to
 * SprawdzStatus.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Helpers;
using System;
using IxraVo.JPK.Entities;
using IxraVo.Klasy;
using IxraVo.JPK.Entities.FinishUpload;
using IxraVo.JPK.Entities.InitUpload;
using Nordazo.InternetConnection;
using StatusOperacji;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WPFMessages;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis : Window
    {
        #region Private

        /// <summary>
        /// Sends the document through the gateway in order: connection check, init upload, signing,
        /// blob upload, finish upload, then a status check. A document whose upload was already
        /// finished skips the whole upload sequence and goes straight to the status checks.
        /// </summary>
        private async Task WyslijDokumentJPK(Dokument dokument, bool firstTimeSending)
        {
            // Any exception from the steps below lands in the catch at the end, which puts the
            // cursor and close button back and reports the message.
            try
            {
                // Stays null until WczytajZnacznikiWysylki fills it through its out parameter; the
                // null check below stops the method if it comes back empty.
                IxraVo.JPK.Classes.JpkDocumentToolsForSending request = null;

                ConnectionChecker checker = new ConnectionChecker();
                // The reachability check runs before any files are read or the window state
                // changes, so a failure here leaves nothing half done.
                Status status = checker.CheckConnection(AdresProxyJPK.GetApiAdres().AbsoluteUri);

                // The wait cursor is not set yet at this point, but the arrow cursor and the close
                // button are set anyway so the user can leave the window after the connection
                // error.
                if (!status.Success)
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    this.CzyPokazacPrzyciskZamknij = true;

                    IxraVo.Klasy.Narzedzia.ShowEDeclarationsConnectionError(this, status.Details);
                    return;
                }

                bool wyslano = false;
                string katalog = this._ustawieniaEDeklaracje.GetDeclarationsPath();
                // A failed load and a null helper both return before the busy state is set at the
                // next step, so these early exits have no cursor or buttons to restore.
                Status statusPrzygotowania = this.WczytajZnacznikiWysylki(katalog, out request);

                if (!statusPrzygotowania.Success)
                {
                    WPFMessages.Error.Show("Status", statusPrzygotowania.Message, this);
                    return;
                }

                if (request == null)
                {
                    WPFMessages.Error.Show("Status", "Brak odpowiedzi", this);
                    return;
                }

                // From here on the window is busy: the cursor waits and both the send and close
                // buttons are hidden until a later exit restores the cursor and close button.
                this.Cursor = Cursors.Wait;
                this.CzyPokazacPrzyciskWysylki = false;
                this.CzyPokazacPrzyciskZamknij = false;
                this.StatusOdpowiedzi = string.Empty;
                InitUploadResponseOK initResponse = null;
                this.StatusOdpowiedzi = Environment.NewLine + "Rozpoczęto wysyłanie: " + DateTime.Now.ToString() + Environment.NewLine + "Typ podpisu: " + IxraVo.Klasy.TypPodpisu.InformacjaTypPodpisu(this.Dokument.TypPodpisu);

                // The status file name is PrefiksUpo + Uid + ".xml", combined with katalog and the
                // Uid by TworzSciezke; it is computed up front because it is only needed by
                // SprawdzStatus at the end.
                string sciezkaStatusu = Narzedzia.TworzSciezke(katalog, dokument.Uid, WzoryDrukowUstawienia.Ustawienia.PrefiksUpo + dokument.Uid + ".xml");
                string statusDokumentu = string.Empty;

                // The reference number is saved right after a successful init upload, but only a
                // finished upload (OdebranoDokument) skips the upload on a repeated call; one that
                // failed after init upload starts a new upload session.
                if (!this.Dokument.OdebranoDokument)
                {
                    string prefiks = string.Empty;

                    // Signature type 8 takes the file with the PrefiksXmlPodpisanyDaneAutoryzujace
                    // prefix; every other type uses PrefiksXmlPodpisany, so for a Uid of "abc" the
                    // file name is that prefix followed by "abc.xml".
                    if (this.Dokument.TypPodpisu != 8)
                    {
                        prefiks = WzoryDrukowUstawienia.Ustawienia.PrefiksXmlPodpisany;
                    }
                    else
                    {
                        prefiks = WzoryDrukowUstawienia.Ustawienia.PrefiksXmlPodpisanyDaneAutoryzujace;
                    }

                    string ExportPath = Narzedzia.TworzSciezke(katalog, dokument.Uid, prefiks + dokument.Uid + ".xml");

                    // The blocking send runs on a pool thread and is awaited, so the window stays
                    // responsive while the init upload is in progress.
                    string xml = await TaskEx.Run(() => request.SendDocumentInitUpload(ExportPath));

                    // A null parsed response, or a response type not matched below, leaves wyslano
                    // false without any message, and the later steps are skipped.
                    ProcessedResponse response = request.InitUploadProcessResponse(xml);

                    if (response != null)
                    {
                        if (response.Response is InitUploadResponseOK)
                        {
                            wyslano = true;
                        }
                        else if (response.Response is InitUploadResponseBadRequest)
                        {
                            InitUploadResponseBadRequest error = response.Response as InitUploadResponseBadRequest;
                            // A bad request passes its own code to ObsluzOdpowiedz, while the
                            // server-error branch below always reports 500.
                            this.ObsluzOdpowiedz(JPK.Enums.RequestType.INIT_UPLOAD, error.GetCode(), error.Message, null);
                        }
                        else if (response.Response is InternalServerError)
                        {
                            InternalServerError internalServerE = response.Response as InternalServerError;
                            this.ObsluzOdpowiedz(JPK.Enums.RequestType.INIT_UPLOAD, 500, internalServerE.Message, null);
                        }
                    }

                    if (wyslano)
                    {
                        initResponse = response.Response as InitUploadResponseOK;

                        if (initResponse != null)
                        {
                            statusDokumentu = "Zainicjowano wysyłanie dokumentu";
                            // The reference number and status are persisted before signing, so
                            // they stay saved even if a later step fails.
                            this.Dokument.NrReferencyjny = initResponse.ReferenceNumber;
                            this.Dokument.StatusPrzetworzenia = statusDokumentu;
                            DokumentZarzadzanie.DokumentEdycja(this.Dokument);

                            ElectronicFinancialStatements.CryptographyManage.DigitalSignature dsz = new ElectronicFinancialStatements.CryptographyManage.DigitalSignature(this.CertificatePath);
                            StatusOperacji.Status statusPodpis = dsz.SignDK(this.SciezkaXml, this.FilePasswordCertyficate, this.CertificatePassword);

                            // A failed signature shows a message and clears wyslano, so nothing
                            // is sent to the blob store and the upload is not finished.
                            if (!statusPodpis.Success)
                            {
                                wyslano = false;
                                WPFMessages.Error.Show("Podpis dokumentu", statusPodpis.Message, this);
                            }

                            // The qualified signature is attempted even when the first signature
                            // failed, so both error messages can appear in one run.
                            Status statusPodpisKwalifikowany = dsz.AddQualifiedSignature(this.SciezkaXml, this.FilePasswordCertyficate, this.CertificatePassword);

                            if (!statusPodpisKwalifikowany.Success)
                            {
                                wyslano = false;
                                WPFMessages.Error.Show("Podpis kwalifikowany", statusPodpisKwalifikowany.Message, this);
                            }
                        }
                    }

                    if (wyslano)
                    {
                        this.StatusOdpowiedzi += Environment.NewLine + "AZURE";
                        this.StatusOdpowiedzi += Environment.NewLine + "Wysyłanie dokumentu do AZURE BLOB";

                        // The blob upload needs the init response and the helper's EncryptedAES
                        // value; its Status decides whether the finish step runs.
                        Status status2 = await TaskEx.Run(() => request.SendToAzureServer(initResponse, request.EncryptedAES));
                        wyslano = status2.Success;

                        if (status2.Success)
                        {
                            statusDokumentu = "Wysłano dokument do AZURE BLOB";
                            this.Dokument.StatusPrzetworzenia = statusDokumentu;
                            DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                            this.StatusOdpowiedzi += Environment.NewLine + "Wynik AZURE: " + statusDokumentu;
                        }
                        else
                        {
                            wyslano = false;
                            // A blob-store failure is always reported with code 400, and the
                            // status details are passed along with the message.
                            this.ObsluzOdpowiedz(JPK.Enums.RequestType.AZURE, 400, status2.Message, status2.Details);
                        }

                        if (wyslano)
                        {
                            // The finish call uses the same init response, so it completes the
                            // session that was opened at the start of this run.
                            string xmlFinish = await TaskEx.Run(() => request.SendDocumentFinishUpload(initResponse));

                            ProcessedResponse pipsUpload = request.FinishUploadProcessResponse(xmlFinish);

                            // OdebranoDokument is set only when the finish response reports success; it is
                            // the sole condition that leads to the status check below.
                            if (pipsUpload != null && pipsUpload.Status.Success)
                            {
                                statusDokumentu = "Zakończono wysyłanie dokumentu";
                                this.Dokument.StatusPrzetworzenia = statusDokumentu;
                                this.Dokument.OdebranoDokument = true;
                                DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                                this.StatusOdpowiedzi += Environment.NewLine + "Wynik FINISH_UPLOAD: " + statusDokumentu;
                            }
                            else if (pipsUpload != null && pipsUpload.Response is FinishUploadResponseBadRequest)
                            {
                                FinishUploadResponseBadRequest errorFinish = pipsUpload.Response as FinishUploadResponseBadRequest;
                                // The error text starts with a newline only when the response
                                // lists errors; for errors A and B it becomes a newline, then a
                                // tab and "Błąd: A", then a tab and "Błąd: B", each followed by a
                                // newline.
                                StringBuilder builder = new StringBuilder(string.Empty);
                                if (errorFinish.Errors != null && errorFinish.Errors.Any())
                                {
                                    builder.Append(Environment.NewLine);
                                    foreach (string item in errorFinish.Errors)
                                    {
                                        builder.AppendLine("\tBłąd: " + item);
                                    }
                                }

                                // Finish-upload bad requests are reported with code 400 and the
                                // collected error lines as details.
                                this.ObsluzOdpowiedz(JPK.Enums.RequestType.FINISH_UPLOAD, 400, errorFinish.Message, builder.ToString());
                            }
                            else if (pipsUpload != null && pipsUpload.Response is InternalServerError)
                            {
                                InternalServerError internalServerError = pipsUpload.Response as InternalServerError;
                                this.ObsluzOdpowiedz(JPK.Enums.RequestType.FINISH_UPLOAD, 500, internalServerError.Message, null);
                            }
                        }
                    }
                }

                // The reference line is added only for a finished upload that has a status code
                // above zero or a non-empty reference number.
                if (this.Dokument.OdebranoDokument && (this.Dokument.KodStatusu > 0 || !string.IsNullOrEmpty(this.Dokument.NrReferencyjny)))
                {
                    this.StatusOdpowiedzi += Environment.NewLine + "Numer referencyjny: " + dokument.NrReferencyjny;
                }

                // SprawdzStatus is awaited without restoring the cursor or the close
                // button here, so on this path that call is left to bring the window back to its
                // normal state.
                if (this.Dokument.OdebranoDokument)
                {
                    // The firstTimeSending flag is not used in this method; it is only passed on
                    // to the status check.
                    await this.SprawdzStatus(sciezkaStatusu, firstTimeSending);
                }
                else
                {
                    // Reached when the upload did not finish in this run, so the window is
                    // returned to its normal state here.
                    this.Cursor = Cursors.Arrow;
                    this.CzyPokazacPrzyciskZamknij = true;
                }
            }
            catch(Exception exc)
            {
                this.Cursor = Cursors.Arrow;
                this.CzyPokazacPrzyciskZamknij = true;
                // The error box is owned by the application's main window rather than this window.
                WPFMessages.Error.Show("Wysyłanie dokumentu", exc.Message, Application.Current.MainWindow);
            }
        }
        #endregion
    }
}

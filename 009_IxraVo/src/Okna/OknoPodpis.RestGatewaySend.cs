/*
 * Sends an encrypted JPK document to the e-declaration gateway, then polls for its processing
 * status and official receipt (UPO), and records the results on the Dokument. On a first send, an
 * init-upload request yields a reference number, the encrypted file is uploaded to Azure using
 * that init response, and a finish-upload call closes the upload. On a repeat call only the stored
 * reference number is reused. Blocking network calls run on thread-pool tasks, and every message
 * raised from the polling task is passed back through the window's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nordazo.XmlTools;
using System.Windows;
using System.Xml;
using WPFMessages;
using ExceptionExtensionProject;
using StatusOperacji;
using KonfiguracjaUzytkownikaProjekt;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Helpers;
using WzoryDrukowUstawienia;
using DesignerCanvasProject;
using System.Security.Cryptography.X509Certificates;
using WPFMessages.Helpers;
using DostawcaDrukowProject;
using DrukProject.Entities.Package;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Security.Cryptography;
using IxraVo.Klasy;
using IxraVo.eDeklaracjeWebService;
using System.Threading;
using Nordazo.InternetConnection;
using IxraVo.JPK.Classes;
using IxraVo.JPK.Entities.InitUpload;
using IxraVo.JPK.Entities;
using Ionic.Zip;
using IxraVo.JPK.Entities.FinishUpload;
using IxraVo.JPK.Entities.DocumentStatus;
using ElectronicFinancialStatementsManageAdditionalInformation;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis
    {
        /// <summary>
        /// With firstTimeSending false the upload is skipped and only the status of a document that
        /// already has a reference number is polled.
        /// </summary>
        public async Task WyslijDoEDeklaracji(Dokument dokument, bool firstTimeSending = true)
        {
            try
            {
                JpkDocumentToolsForSending jpkDocumentToolsForSending = new JpkDocumentToolsForSending(dokument);

                // Until encryption has produced the file path there is nothing to send, and the
                // method ends without any message.
                if (dokument.EncryptedJPKFilePath == null) return;
                InitUploadResponseOK initUploadResponse = null;
                string referenceNumber = String.Empty;

                if (firstTimeSending)
                {
                    string encryptedJpkFilePath = dokument.EncryptedJPKFilePath;
                    // The init-upload call blocks, so it runs on a pool thread. Its result is an
                    // XML string that is read as an OperationResponse.
                    var response = await Task.Factory.StartNew(() => jpkDocumentToolsForSending.SendDocumentInitUpload(encryptedJpkFilePath));
                    OperationResponse initReponse = Helper.DeserializeXML<OperationResponse>(response);

                    // Any error list counts as failure, even when a result is present. The dialog
                    // shows the result code and description, followed by one "code - description"
                    // line per error.
                    if (initReponse.Result == null || initReponse.Errors != null)
                    {
                        var allErrors = initReponse.Errors == null ? String.Empty : initReponse.Errors.Aggregate(string.Empty, (current, e) => current + (e.ErrorCode + " - " + e.ErrorDescription + Environment.NewLine));
                        var resultDescription = initReponse.Result == null ? String.Empty : initReponse.Result.Code + Environment.NewLine + initReponse.Result.Description + Environment.NewLine;
                        WPFMessages.Error.Show(resultDescription + allErrors, this);
                        return;
                    }
                    // The successful payload is a second XML document nested in the result. Its
                    // reference number is stored on the document so that a later status-only call
                    // can resume.
                    initUploadResponse = Helper.DeserializeXML<InitUploadResponseOK>(initReponse.Result.satement);
                    referenceNumber = initUploadResponse.ReferenceNumber;
                    dokument.NrReferencyjny = referenceNumber;

                    // The upload uses the init response and the tools object's EncryptedAES value.
                    // Any status other than SUKCESZAKONCZONE stops before finish-upload.
                    var statusAzure = await Task.Factory.StartNew(() => jpkDocumentToolsForSending.SendToAzureServer(initUploadResponse, jpkDocumentToolsForSending.EncryptedAES));
                    if (statusAzure.Status != Status.SUKCESZAKONCZONE)
                    {
                        Error.Show(statusAzure.StatusGlowny + ":\n" + statusAzure.StatusSzczegolowy, this);
                        return;
                    }

                    // The finish-upload result is not inspected, and polling below starts
                    // regardless.
                    await Task.Factory.StartNew(() => jpkDocumentToolsForSending.SendDocumentFinishUpload(initUploadResponse));

                } else
                {
                    // Without a reference number the gateway cannot be queried. The status code is
                    // set to 0 and the texts and UPO are set to null, so the document needs a full
                    // resend.
                    if (String.IsNullOrWhiteSpace(dokument.NrReferencyjny))
                    {
                        WPFMessages.Error.Show("Dokument nie posiada numeru referencyjnego. Wymagane ponowne przesyłanie.", this);
                        dokument.KodStatusu = 0;
                        dokument.StatusPrzetworzenia
                            = dokument.NrReferencyjny
                            = dokument.NrPrzetwarzania
                            = dokument.PowodBledu
                            = dokument.SzczegolyBledu
                            = dokument.Upo
                            = null;
                        return;
                    }
                }

                // The whole polling loop runs on one pool thread. The method's await completes
                // only when polling ends, after at most 20 rounds of 4 seconds plus call time.
                await Task.Factory.StartNew(() =>
                {
                        Thread.Sleep(100);

                        UstawieniaEDeklaracje ustawienia = (UstawieniaEDeklaracje)KonfiguracjaUzytkownika.Ustawienia.Pobierz(UstawieniaKonfiguracji.EDeklaracje);

                        // Starts as "000" so that no permanent prefix matches before the first
                        // reply.
                        var getUpoStatus = "000";
                        // Status-code prefixes after which polling stops, unless the settings
                        // disable fetching the UPO.
                        var permanentStatuses = new List<string> { "930", "902", "903", "904", "906", "907" };
                        bool isDone = false;
                        int currentTry = 0;
                        NoweEDeklaracje noweEDeclaration = new NoweEDeklaracje();

                        // Loops while no reply has been handled yet, or while UPO fetching is
                        // enabled and the latest status starts with none of the permanent
                        // prefixes. For example, with fetching enabled a status starting "902"
                        // ends the loop. With fetching disabled the loop ends after the first
                        // handled reply. In every case it is capped at 20 attempts.
                        while ((!isDone || (ustawienia.DisableGettingUpoAfterSending? false : !permanentStatuses.Any(x=>getUpoStatus.StartsWith(x)))) && currentTry < 20)
                        {
                                currentTry++;
                                // The wait comes before each request, so the first status query
                                // happens about 4.1 seconds after the upload.
                                Thread.Sleep(4000);
                                try
                                {
                                    var resp = noweEDeclaration.PostSendDocumentStatus(ustawienia, dokument);
                                    // A non-zero reply status is shown, but the reply is still
                                    // examined below.
                                    if (resp.Status != 0)
                                        {
                                            // Dialogs must be created on the UI thread. Invoke
                                            // runs synchronously, so this thread waits until the
                                            // call returns.
                                            Dispatcher.Invoke(new Action(() => Error.Show(resp.StatusOpis, this)));
                                            isDone = true;   
                                        } 
                                        string powodBledu = String.Empty;
                                        string identyfikatorPodatnika = String.Empty;

                                        if (resp != null)
                                        {
                                            isDone = true;
                                            // Only the first document in the reply is read.
                                            if (resp.documents.document.Length > 0)
                                            {
                                    var respDocument = resp.documents.document[0];

                                                // A reference number beginning with "JPK" is kept.
                                                // Otherwise the gateway's number replaces it.
                                                if (!dokument.NrReferencyjny.StartsWith("JPK"))
                                                {
                                                    dokument.NrReferencyjny = respDocument.referenceNumber;
                                                }

                                                // Several messages are joined one per line, and a
                                                // single message is taken as-is.
                                                if (respDocument.UserMessages.Length > 1)
                                                {
                                                    powodBledu = respDocument.UserMessages.Aggregate(String.Empty, (current, d) => current + (d.Message + Environment.NewLine));
                                                }
                                                else
                                                {
                                                    powodBledu = respDocument.UserMessages[0].Message;
                                                }
                                                identyfikatorPodatnika = respDocument.SubjectDetails.subjectIdentifier;
                                                getUpoStatus = respDocument.statusCode;
                                                // The code is kept as a string for the prefix checks
                                                // and stored on the document as an integer.
                                                dokument.KodStatusu = respDocument.statusCode.ToInt32();
                                                // For 931 codes, the first message's details are
                                                // appended to the stored error reason.
                                                if (getUpoStatus.StartsWith("931"))
                                                {
                                                    dokument.PowodBledu = respDocument.UserMessages[0].Message + " \n  " + respDocument.UserMessages[0].Details;
                                                }
                                                dokument.StatusPrzetworzenia = respDocument.UserMessages[0].Message;
                                }
                                            else
                                            {
                                    Dispatcher.Invoke(new Action(() => Error.Show("Zwracana tablica dokumentów ma zerową długość", this)));
                                }
                                        }

                                        // Compared as text against the configured success code, so
                                        // the reply's code must match exactly, not just by prefix.
                                        if (Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu.ToString() == getUpoStatus)
                                        {
                                            try
                                            {
                                                // The send log names the subject identifier when the
                                                // reply carries one. A logging failure is shown but
                                                // does not stop UPO retrieval.
                                                if (string.IsNullOrWhiteSpace(identyfikatorPodatnika))
                                                    Klasy.Narzedzia.ZapiszLog(LogiPrzesylania.DokumentJpk.ToString(), dokument.Uid);
                                                else
                                                    Klasy.Narzedzia.ZapiszLog(LogiPrzesylania.DokumentJpk.ToString(), "podpisane przez " + identyfikatorPodatnika + "; id - " + dokument.Uid);
                                            }
                                            catch (Exception exception)
                                            {
                                                Dispatcher.Invoke(new Action(() => Error.Show(exception.Message, this)));
                                            }

                        var UPOresponse = noweEDeclaration.GetUpo(ustawienia, dokument);

                    // A failed UPO request records its status and text, then returns from the
                    // lambda, which ends polling altogether.
                    if (UPOresponse.status != 0)
                    {
                        dokument.KodStatusu = UPOresponse.status;
                        dokument.StatusPrzetworzenia = UPOresponse.statusOpis;
                        Dispatcher.Invoke(new Action(() => Error.Show(UPOresponse.statusOpis, this)));
                        return;
                    }

                                                try
                                                {
                            XmlDocument doc = new XmlDocument();
                    // With no resolver, the parser does not fetch external DTDs or entities
                    // referenced by the receipt.
                    doc.XmlResolver = null;
                    doc.LoadXml(UPOresponse.upo);
                    // Re-serialising stores the receipt in the parser's normalised form.
                    UPOresponse.upo = doc.OuterXml;

                    dokument.Odebrano = DateTime.Now;
                    dokument.Upo = UPOresponse.upo;
                    Dispatcher.Invoke(new Action(() => Information.Show("Dokument przyjęty do BF\n" + dokument.Nazwa, this)));
                                                }
                                                catch (Exception ex)
                                                {
                                                    // When the receipt cannot be parsed, Odebrano is
                                                    // null and Upo is left unchanged, so the document is
                                                    // not marked as received.
                                                    dokument.Odebrano = null;
                                                    Dispatcher.Invoke(new Action(() => Error.Show("Nie można zdekodować UPO:\n" + ex.Message, StatusOperacji.Component.BLAD, this)));
                                                }
                                            }
                                            else
                                            {
                                                // For any other status, an earlier reason is kept
                                                // when the reply carries no message text. The code
                                                // and reason are shown on every round that ends
                                                // here.
                                                if (!String.IsNullOrWhiteSpace(powodBledu))
                                                    dokument.PowodBledu = powodBledu;
                                                Dispatcher.Invoke(new Action(() => Error.Show(dokument.KodStatusu + Environment.NewLine + powodBledu, this)));
                                            }
                                }
                                catch (Exception ex)
                                {
                                    // An exception in one round is shown, and the loop moves on to
                                    // the next attempt.
                                    Dispatcher.Invoke(new Action(() => Error.Show(ex.Message, this)));
                        }
                }
                });
            }
            catch (Exception ex)
            {
                // Catches failures of the upload steps and of the awaited polling task that occur
                // outside its per-round handler.
                Error.Show(ex.Message, StatusOperacji.Component.BLAD, this);
            }
        }
    }
}

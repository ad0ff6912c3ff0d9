/*
 * Polls the JPK service for an official receipt (UPO) after a JPK document has been sent, and
 * records the outcome on the document and in the window. ObslugaPoProbachWysylkiZJpk calls
 * StartJpkClientWithLogging repeatedly and chooses a path by the type of response it gets back.
 * Once a receipt is found, it is written to the declarations folder and to a signed-file path, and
 * the document is saved through the repository. If no receipt arrives within the allowed attempts,
 * a modal OknoUpoZalacznik dialog is shown instead. The window controls utwierdzenieUPO,
 * pobraneUpo and utwierdzeniePrzyjecia show which outcome was reached.
 */
using IxraVo.JPK.Classes;
using IxraVo.JPK.Entities;
using ExceptionExtensionProject;
using Nordazo.XmlTools;
using KonfiguracjaUzytkownikaProjekt;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Runtime.CompilerServices;
using System.IO;
using IxraVo.Klasy;
using WzoryDrukowUstawienia;
using System.Diagnostics;
using WPFMessages;
using BazaKontrahentowProject.Entities;
using System.Linq.Expressions;
using BazaKontrahentowProject.Helpers;
using System.Threading.Tasks;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged
    {
        private async Task ObslugaPoProbachWysylkiZJpk(Dokument dokument, UstawieniaEDeklaracje ustawienia)
        {
            // With polling disabled or zero tries, only utwierdzenieUPO is hidden; pobraneUpo
            // keeps its current visibility because the method returns here.
            if ((ustawienia.DisableGettingUpoAfterSending == true) || (ustawienia.NumberOfTriesSendingToEDeclarations == 0))
            {
                utwierdzenieUPO.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            var upo = string.Empty;
            var upoXml = string.Empty;
            // For example, with 2 tries and Item2 equal to 1, the bound is max(1, 3) = 3 attempts.
            // If Item2 were 5, up to 5 attempts could run.
            for (var i = 1; i <= Math.Max(Ustawienia.PrawidloweInformacjeOWysylce.Item2, ustawienia.NumberOfTriesSendingToEDeclarations + 1); i++)
            {
                // upo is cleared on every attempt, but upoXml is not; a non-empty upoXml would
                // already have ended the loop.
                upo = string.Empty;
                var documentId = dokument.DokumentId;
                var statusResponse = await StartJpkClientWithLogging(documentId);
                switch (statusResponse)
                {
                    case BadRequest bad:
                        {
                            WPFMessages.Error.Show(bad.Message, this);
                            return;
                        }
                    case ProcessedResponse processed:
                        {
                            var response = Helper.GetUpo(processed.Response);
                            upoXml = response;
                            // The Process string must be at least 9 characters long, or Substring
                            // throws. A "_1" marker at index 7 selects the key-value text form of
                            // upo instead of the raw receipt.
                            if (processed.Process.Substring(7, 2) == "_1")
                            {
                                var documentToSign = new JpkDocumentToolsForSending().StatusProcessResponse(processed.Process);
                                // Dashes are removed from the NIP, so "12-34" is stored as "1234".
                                upo = string.Concat(
                                    $"SIGNER_NIP={documentToSign.Nip.Replace("-", "")}{Environment.NewLine}",
                                    $"CONTEXT={documentToSign.Scope}{Environment.NewLine}",
                                    $"REF_NUMBER={Helper.GetNumerReferencyjnyFromStrukturaDokumentu(processed.Response)}");
                            }
                            else
                            {
                                upo = response;
                            }
                            // Saving depends on the extracted receipt, not on upo; the loop ends
                            // only once that receipt is present.
                            if (response.Length > 0)
                            {
                                dokument.Upo = upo;
                                dokument.DataUpo = DateTime.Now;
                                // The password is cleared on the same save that stores the
                                // receipt.
                                dokument.Password = null;
                                var resultOfSaving = WzoryDrukowBazaDanych.Repozytorium.ZapiszPlikDoWyslaniaJpk(ref dokument);
                                if (!resultOfSaving.Item1)
                                {
                                    Error.Show(resultOfSaving.Item2, this);
                                }
                            }
                            break;
                        }
                    case InternalServerError server:
                        {
                            // Server errors are retried until i passes the try count. With 2
                            // tries, errors on attempts 1 and 2 retry, and an error on attempt 3
                            // shows the message and returns.
                            if (i > ustawienia.NumberOfTriesSendingToEDeclarations)
                            {
                                WPFMessages.Error.Show(server.Message, this);
                                return;
                            }
                            break;
                        }
                    case StatusResponseOK acceptResponse:
                        {
                            // For an accepted status, the same receipt text is used for both the
                            // stored value and the XML.
                            upo = acceptResponse.Upo;
                            upoXml = upo;
                            break;
                        }
                    // An unknown response type throws here, before any visibility or document
                    // changes are made.
                    default: throw new InvalidOperationException(statusResponse.GetType().ToString());
                }
                if (!string.IsNullOrWhiteSpace(upoXml))
                {
                    break;
                }
                // This is a synchronous Thread.Sleep of ZwlokaPomiedzyProbami between attempts.
                System.Threading.Thread.Sleep(Ustawienia.ZwlokaPomiedzyProbami);
            }
            // This point is reached only after a receipt was found or every attempt ended without
            // one; the early returns above skip it.
            pobraneUpo.Visibility = System.Windows.Visibility.Hidden;
            if (!string.IsNullOrWhiteSpace(upoXml))
            {
                utwierdzeniePrzyjecia.Visibility = System.Windows.Visibility.Visible;
                // The file names for both saved copies come from the signer NIP and reference
                // number parsed out of upo.
                var documentToSignData = new JpkDocumentToolsForSending().StatusProcessResponse(upo);
                var doc = new XmlDocument();
                // LoadXml is given the receipt XML, not the key-value text built for "_1"
                // processes.
                doc.LoadXml(upoXml);
                doc.Save(System.IO.Path.Combine(ustawienia.DeclarationsPath, $"{documentToSignData.SignerNip}_{documentToSignData.ReferenceNumber}.xml"));
                var path = Narzedzia.TworzSciezke(Ustawienia.PrefiksUpo, $"{documentToSignData.SignerNip}_{documentToSignData.ReferenceNumber}", ".podpisany");
                // A second copy goes to a path built from PrefiksUpo and the ".podpisany" suffix.
                // The document is marked as signed only if this write succeeds.
                if (Narzedzia.ZapiszPlikXml(path, upoXml))
                {
                    dokument.PodpisanyPrzezEdeklaracje = true;
                    // The status code and "OK" are set and saved only when DokumentEdycja
                    // succeeds; otherwise control falls through to the error below.
                    if (DokumentZarzadzanie.DokumentEdycja(dokument))
                    {
                        dokument.KodStatusu = Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu;
                        dokument.StatusPrzetworzenia = "OK";
                        var result = WzoryDrukowBazaDanych.Repozytorium.ZapiszPlikDoWyslaniaJpk(ref dokument);
                        if (!result.Item1)
                        {
                            Error.Show(result.Item2, this);
                        }
                        return;
                    }
                }
                // This error is reached when either the signed-file write or DokumentEdycja fails.
                Error.Show($"Importowanie UPO zakończone błędem wczytania bazy kontrahentów", this);
            }
            else
            {
                utwierdzenieUPO.Visibility = System.Windows.Visibility.Visible;
                var documentUid = dokument.Uid;
                var window = new OknoUpoZalacznik(dokument, $"Niedostępne UPO w liczbie prób: {ustawienia.NumberOfTriesSendingToEDeclarations + 1}, {documentUid}, program podpisuje automatycznie załączniki.");
                // The main window stays disabled while the modal dialog is open and is re-enabled
                // once it closes.
                App.Current.MainWindow.IsEnabled = false;
                window.ShowDialog();
                App.Current.MainWindow.IsEnabled = true;
                window.Close();
            }
        }
    }
}

/*
 * Handles the authorising-data signing step of a multi-tab sending window and the replies that
 * follow it. The tab buttons move the user through steps one to four. The sign button checks the
 * taxpayer fields and birth date and builds a single authorising-data string. It then has Podpis
 * sign either the declaration XML or, for JPK, an init-upload file made after processing markers
 * are generated and saved into _jpkDocumentTools. Response handling appends each result to
 * StatusOdpowiedzi, may store a new processing status on Dokument, and shows a marker summary.
 * Every file path is built from the declarations directory, the document Uid and a prefix plus Uid
 * plus ".xml".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using IxraVo.JPK.Classes;
using IxraVo.JPK.Enums;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoPodpis.xaml
    /// </summary>
    public partial class OknoPodpis : Window
    {
        #region JPK
        /// <summary>
        /// Wczytuje znaczniki wysyłki dokumentu z katalogu deklaracji
        /// </summary>
        /// <param name="decPath"></param>
        /// <param name="jpkDocumentToolsForSending"></param>
        /// <returns></returns>
        private StatusOperacji.Status WczytajZnacznikiWysylki(string decPath, out JpkDocumentToolsForSending jpkDocumentToolsForSending)
        {
            // The out value is cleared first, so a caller sees null whenever the marker file is
            // missing; the status starts as success and only this method's branches can change it.
            jpkDocumentToolsForSending = null;
            StatusOperacji.Status statusOperacji = new StatusOperacji.Status(true);

            // The file name is the sending-marker prefix followed by the Uid and ".xml", so Uid
            // "A1" gives the prefix plus "A1.xml".
            string jpkPath = IxraVo.Klasy.Narzedzia.TworzSciezke(decPath, _dokument.Uid,
                string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksZnacznikiWysylkiJPK, _dokument.Uid, ".xml"));
            if (File.Exists(jpkPath))
            {
                // The returned status and the loaded tools both come straight from
                // LoadJpkDocumentTools, so its failure is passed on unchanged.
                statusOperacji = JpkDocumentToolsForSending.LoadJpkDocumentTools(jpkPath, out jpkDocumentToolsForSending);
            }
            else
            {
                // The status was created as successful, so a missing file has to be flagged by
                // hand, and the out value stays null.
                statusOperacji.Success = false;
                statusOperacji.Message = "Nie znaleziono pliku znacników przetwarzania";
            }

            return statusOperacji;
        }
        #endregion

        #region Metody wysyłające znaczki

        /// <summary>
        /// Metoda służąca do wyświetlania komunikatów użytkownikowi podczas podpisywania deklaracji
        /// </summary>
        /// <param name="typRequestu"></param>
        /// <param name="wynik"></param>
        /// <param name="message"></param>
        /// <param name="content"></param>
        private void ObsluzOdpowiedz(RequestType typRequestu, int wynik, string message, string content = null)
        {
            string wynikTekst;
            // Zero and positive results are printed as numbers, for example 200 becomes "200"; any
            // negative result is replaced by one fixed text from pdnSL4pt58(8632).
            if (wynik >= 0)
            {
                wynikTekst = wynik.ToString();
            }
            else
            {
                wynikTekst = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8632);
            }

            // The text is appended rather than assigned, so results from successive requests build
            // up in StatusOdpowiedzi in the order they arrive, each on a new line with its result
            // and message.
            StatusOdpowiedzi = StatusOdpowiedzi + Environment.NewLine + "<p>Wynik: " + wynikTekst + "<p>Wiadomość: " + message;

            // The content block is added only when content is neither null nor empty.
            if (!string.IsNullOrEmpty(content))
            {
                StatusOdpowiedzi = string.Concat(StatusOdpowiedzi, Environment.NewLine, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8656), content);
            }

            // INIT_UPLOAD and FINISH_UPLOAD store the same fixed status text, while AZURE stores
            // the server message itself as the status. Those three cases save the document,
            // restore the cursor, show the close button and show the marker summary. STATUS leaves
            // Dokument unsaved and shows no summary, and any other type only shows the summary.
            switch (typRequestu)
            {
                case RequestType.INIT_UPLOAD:
                    this.StatusOdpowiedzi += Environment.NewLine + HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8704);
                    this.Dokument.StatusPrzetworzenia = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8888);
                    // StatusPrzetworzenia is set before DokumentEdycja, so the saved record
                    // carries the new status.
                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                    Cursor = Cursors.Arrow;
                    this.CzyPokazacPrzyciskZamknij = true;
                    PokazZnacznikiPrzetwarzania();
                    break;
                case RequestType.AZURE:
                    this.StatusOdpowiedzi += Environment.NewLine + HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8704);
                    this.Dokument.StatusPrzetworzenia = message;
                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                    Cursor = Cursors.Arrow;
                    this.CzyPokazacPrzyciskZamknij = true;
                    PokazZnacznikiPrzetwarzania();
                    break;
                case RequestType.FINISH_UPLOAD:
                    this.StatusOdpowiedzi += Environment.NewLine + HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8704);
                    this.Dokument.StatusPrzetworzenia = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(8888);
                    DokumentZarzadzanie.DokumentEdycja(this.Dokument);
                    Cursor = Cursors.Arrow;
                    this.CzyPokazacPrzyciskZamknij = true;
                    PokazZnacznikiPrzetwarzania();
                    break;
                case RequestType.STATUS:
                    Cursor = Cursors.Arrow;
                    CzyPokazacPrzyciskZamknij = true;
                    // This case only restores the UI and asks the user to confirm; the status
                    // change itself is left to that confirmation.
                    WPFMessages.Information.Show("Najprawdopodobniej dokument został przetworzony. Potwierdź aktualizację statusu.", this);
                    break;
                default:
                    PokazZnacznikiPrzetwarzania();
                    break;
            }

        }
        #endregion

        #region Pomocnicze do wysylania
        /// <summary>
        /// Tworzy wykaz znaczników przetwarzania i wyświetla go użytkownikowi
        /// </summary>
        private void PokazZnacznikiPrzetwarzania()
        {
            // Builds paragraph-marked text whose only changing part is the current time, formatted
            // by DateTime.Now.ToString() in the current culture.
            var rezultat = "<p>Znaczniki przetwarzania:</p>" + Environment.NewLine;
            rezultat = rezultat + Environment.NewLine + "<p>Dokument: ";
            rezultat = rezultat + Environment.NewLine + Environment.NewLine + "<p>Status: " + Environment.NewLine;
            rezultat += "Dokument zakończony sukcesem, wszystkie znaczniki istnieją: ";
            rezultat = rezultat + Environment.NewLine + Environment.NewLine + " Warunek na skończenie droga! ";
            rezultat += HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(9710);
            rezultat = rezultat + Environment.NewLine + Environment.NewLine + "<p>Znacznik (Okreslenie:" + DateTime.Now.ToString() + "): " + Environment.NewLine;
            rezultat = rezultat + "</p>" + Environment.NewLine;
            rezultat += HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(9966);

            // Every path that reaches this method hides the send button before the message is
            // shown.
            this.CzyPokazacPrzyciskWysylki = false;
            WPFMessages.Error.Show(rezultat, this);
        }
        #endregion

        private void btnPrzejdzDoDeklaracji_Click(object sender, RoutedEventArgs e)
        {
            // Each of these handlers only switches the selected tab; none of them validates or
            // saves anything.
            this.TabControlKrokiWysylki.SelectedItem = this.TabKrok2;
        }

        private void btnPowrotDoDanychKontrahenta_Click(object sender, RoutedEventArgs e)
        {
            this.TabControlKrokiWysylki.SelectedItem = this.TabKrok1;
        }

        private void btnPrzejdzDoPodpisu_Click(object sender, RoutedEventArgs e)
        {
            this.TabControlKrokiWysylki.SelectedItem = this.TabKrok3;
        }

        private void btnPrzejdzDoPodpisuReczniePodane_Click(object sender, RoutedEventArgs e)
        {
            // Both signing-entry handlers open the same authorising-data tab and differ only in
            // the TypPodpisu value written to Dokument, 1 here and 8 in the next handler.
            Dokument.TypPodpisu = 1;
            TabControlKrokiWysylki.SelectedItem = TabKrok4DaneAutoryzacyjne;
        }

        private void btnPrzejdzDoPodpisu_Click_PodaneAutomatycznie(object sender, RoutedEventArgs e)
        {
            Dokument.TypPodpisu = 8;
            TabControlKrokiWysylki.SelectedItem = TabKrok4DaneAutoryzacyjne;
        }

        private void btnPodpisz_Click(object sender, RoutedEventArgs e)
        {
            // Everything below reads _dokument, so the method stops before validation when it is
            // null.
            if (_dokument == null)
            {
                WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(11148), this);
                return;
            }

            // Any exception thrown during validation, path building or signing is caught below and
            // shown with its full ToString() as details.
            try
            {
                string datenbirthday;
                decimal income;
                // Each failed check adds one message and clears czyDanePoprawne, so all missing
                // fields are reported together in one dialog.
                List<string> er = new List<string>();
                bool czyDanePoprawne = true;

                // Null and empty both count as missing, but a value made only of spaces passes.
                if (_dokument.IdentyfikatorPodatnika1 == null || _dokument.IdentyfikatorPodatnika1 == string.Empty)
                {
                    czyDanePoprawne = false;
                    er.Add(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10050));
                }

                if (_dokument.ImiePierwsze1 == null || _dokument.ImiePierwsze1 == string.Empty)
                {
                    czyDanePoprawne = false;
                    er.Add(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10100));
                }

                if (_dokument.Nazwisko1 == null || _dokument.Nazwisko1 == string.Empty)
                {
                    czyDanePoprawne = false;
                    er.Add(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10112));
                }

                // IsMaskFull only shows that every mask position is filled; whether the text is a
                // real date is checked later by DataParsujTest.
                if (!textBoxBirthdayDate.IsMaskFull)
                {
                    czyDanePoprawne = false;
                    er.Add(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10132));
                }

                if (!czyDanePoprawne)
                {
                    // The collected messages are joined with one separator and wrapped in a fixed
                    // prefix and suffix.
                    string message = string.Join(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10474), er);
                    WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10680) + message + HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10982), this);
                    return;
                }

                datenbirthday = textBoxBirthdayDate.Text;

                // A full mask that does not parse as a date stops the method with a warning before
                // any string or file is built.
                if (!DrukProject.Druk.DataParsujTest(datenbirthday))
                {
                    WPFMessages.Warning.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10164), this);
                    return;
                }

                // Fixed labels and values alternate in a fixed order: identifier, first name,
                // surname, birth date, then the income text exactly as typed, without Trim.
                string daneAutoryzacyjne = string.Concat(new string[]
                {
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10356), Dokument.IdentyfikatorPodatnika1,
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10454), Dokument.ImiePierwsze1,
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10468), Dokument.Nazwisko1,
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10474), datenbirthday,
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10482), textBoxKwotaPrzychodu.Text
                });

                // Only the trimmed text is parsed, and the check below treats -1 as the failure
                // value, so input that really equals -1 is rejected as well.
                income = IxraVo.Klasy.Narzedzia.StringToDecimal(textBoxKwotaPrzychodu.Text.Trim());

                if (income == -1M)
                {
                    WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10540), this);
                    return;
                }

                var podpis = new IxraVo.Klasy.Podpis();
                string declarationpath = _ustawieniaEDeklaracje.GetDeclarationsPath();
                string pathlogik = IxraVo.Klasy.Narzedzia.TworzSciezke(declarationpath, _dokument.Uid,
                    string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXml, _dokument.Uid, ".xml"));
                string pathauth = IxraVo.Klasy.Narzedzia.TworzSciezke(declarationpath, _dokument.Uid,
                    string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXmlDaneAutoryzujace, _dokument.Uid, ".xml"));
                string pathauthunsigned = IxraVo.Klasy.Narzedzia.TworzSciezke(declarationpath, _dokument.Uid,
                    string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXmlPodpisanyDaneAutoryzujace, _dokument.Uid, ".xml"));

                // Only the declaration XML must already exist; the authorising-data paths are
                // passed on to Podpis without being checked here.
                if (!File.Exists(pathlogik))
                {
                    WPFMessages.Warning.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10496), this);
                    return;
                }

                // For JPK this stays false when the markers could not be prepared, so the method
                // returns below without a second message, because PrzygotujZnacznikiJPK has
                // already shown one.
                bool podpisanie = false;

                if (Dokument.RodzajDokumentuDeklaracjiEnum != DeclarationType.JPK)
                {
                    // Declarations other than JPK sign the base XML with the plain
                    // authorising-data sign type and pass null where JPK passes _encryption.
                    podpisanie = podpis.PodpiszDeklaracjeDanymiAutoryzujacymi(Dokument, daneAutoryzacyjne, income, pathlogik, pathauth, pathauthunsigned, datenbirthday, SignType.PODPIS_DANE_AUTORYZUJACE, null);
                }
                else if (this.PrzygotujZnacznikiJPK(pathlogik))
                {
                    // For JPK the file to sign becomes the init-upload file, so it is signed only
                    // after the markers have been generated and saved.
                    pathlogik = IxraVo.Klasy.Narzedzia.TworzSciezke(declarationpath, _dokument.Uid,
                        string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksInitUploadJPK, _dokument.Uid, ".xml"));
                    podpisanie = podpis.PodpiszDeklaracjeDanymiAutoryzujacymi(Dokument, daneAutoryzacyjne, income, pathlogik, pathauth, pathauthunsigned, datenbirthday, SignType.PODPIS_DANE_AUTORYZUJACE_JPK, _encryption);
                }

                // A failed signing returns without any message here, and the tab stays where it
                // is.
                if (!podpisanie)
                {
                    return;
                }

                // The signed result is read from the signed-XML prefix path, shown in the browser
                // control, and the wizard then moves to step five.
                string sciezkaPodpisanego = IxraVo.Klasy.Narzedzia.TworzSciezke(declarationpath, _dokument.Uid,
                    string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXmlPodpisany, _dokument.Uid, ".xml"));

                Navigate(webBrowserPodpisanyXml, sciezkaPodpisanego);
                TabControlKrokiWysylki.SelectedItem = TabKrok5;
            }
            catch (Exception ex)
            {
                // The details argument gets the full exception text, including the stack trace.
                WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(10988), ex.ToString(), this);
            }
        }

        private bool PrzygotujZnacznikiJPK(string sciezka)
        {
            bool wynik = true;
            // The value from GetDeclarationsPath is what goes to GenerateXmlJpk as its third
            // argument.
            string skrotCertyfikatu = _ustawieniaEDeklaracje.GetDeclarationsPath();

            // The created object is returned through the out parameter _jpkDocumentTools. It is saved
            // only when creation succeeded.
            StatusOperacji.Status statusZnacznikow = GenerateXmlJpk(sciezka,
                string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksZnacznikiJPK, _dokument.Uid, ".xml"),
                skrotCertyfikatu, out _jpkDocumentTools);
            // Returning here keeps SaveJpkDocumentTools from running on an object whose generation
            // failed.
            if (!statusZnacznikow.Success)
            {
                wynik = false;
                WPFMessages.Error.Show(statusZnacznikow.Message, statusZnacznikow.Details, this);
                return wynik;
            }

            // Saving is keyed by the document Uid. The method returns true only when both
            // generation and saving succeed, and each failure shows its own Message and Details.
            StatusOperacji.Status statusZapisu = _jpkDocumentTools.SaveJpkDocumentTools(_dokument.Uid);
            if (!statusZapisu.Success)
            {
                wynik = false;
                WPFMessages.Error.Show(statusZapisu.Message, statusZapisu.Details, this);
            }

            return wynik;
        }
    }
}

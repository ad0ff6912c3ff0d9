/*
 * Sends a print file as an email attachment, either through the user's own mail program over MAPI
 * or through the application's SMTP mail service, depending on the configured sending mode. When
 * the window loads, it sets up the From field and the copy checkbox for that mode. Recipients are
 * parsed from the To field into ListaOdbiorcow, both when that field loses focus and on each Send
 * click. The list is validated together with the other fields before the chosen sender runs. A
 * successful send sets DialogResult to true, and the address-picker button can overwrite the To
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject.Entities;
using BraneTor.Narzedziowe;
using BraneTor.Okna.Kontrahenci;
using BraneTor.Teksty.Bledy;
using BraneTor.Teksty.Informacje;
using BraneTor.WysylaniePoczty;
using DrukProject.Enums;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;

namespace BraneTor.Okna.Poczta
{
    /// <summary>
    /// Interaction logic for OknoWiadomoscEmail.xaml
    /// </summary>
    public partial class OknoWiadomoscEmail
    {
        /// <summary>
        /// Field names inserted into the error-message format strings, so that each message says
        /// which field failed.
        /// </summary>
        private const String NazwaPolaOd = "POLE_OD";
        private const String NazwaPolaTemat = "POLE_TEMAT";
        private const String NazwaPolaDo = "POLE_DO";
        private const String WzorzecTresci = "WZORZEC_TRESCI";
        private const String ZamianaTresci = "ZAMIANA_TRESCI";

        /// <summary>
        /// Not readonly: it is replaced by OdczytajOdbiorcow on lost focus and on Send, by the
        /// address picker, and it is cleared after every Send click.
        /// </summary>
        private List<String> ListaOdbiorcow;
        private readonly KonfiguracjaSmtp Konfiguracja;
        private readonly String SciezkaPlik;
        private readonly FormatDruku FormatDruku;

        /// <summary>
        /// The attachment path is only stored here; whether the file exists is checked later,
        /// during validation.
        /// </summary>
        internal OknoWiadomoscEmail(String sciezkaPlik, FormatDruku formatDruku, KonfiguracjaSmtp konfiguracjaSmtp)
        {
            InitializeComponent();
            SciezkaPlik = sciezkaPlik;
            FormatDruku = formatDruku;
            Konfiguracja = konfiguracjaSmtp;
            ListaOdbiorcow = new List<String>();
        }

        /// <summary>
        /// Checks run in a fixed order: From (SMTP mode only), recipients, subject, attachment
        /// file. The first three stop at the first failure with a single error box. The recipient
        /// check uses ListaOdbiorcow, so the list must be filled before this runs.
        /// </summary>
        private Boolean WalidacjaDoPolWprowadzenia()
        {
            Boolean wynik;
            // In the mail-program mode the From field is disabled and holds an informational text,
            // so it is not validated.
            if (Konfiguracja.SposobWysylaniaDrukow == PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR)
            {
                if (String.IsNullOrEmpty(PoleOdTextBox.Text.Trim()))
                {
                    WPFMessages.Error.Show(String.Format(Teksty.Bledy.Inne.BladPoleNiepoprawnyFormat, NazwaPolaOd), this);
                    return false;
                }
                else if (!FormatValidator.EmailIsValid(PoleOdTextBox.Text.Trim()))
                {
                    WPFMessages.Error.Show(String.Format(Teksty.Bledy.Inne.BladPoleNiepoprawnyFormat, NazwaPolaOd), this);
                    return false;
                }
            }
            // From here on, only a missing attachment file can turn the result to false.
            wynik = true;

            if (!ProceedWithEmailsValidation())
            {
                return false;
            }

            if (String.IsNullOrEmpty(PoleTematTextBox.Text.Trim()))
            {
                WPFMessages.Error.Show(String.Format(Teksty.Bledy.Inne.BladPoleNieMozeBycPuste, NazwaPolaTemat), this);
                return false;
            }

            if (!System.IO.File.Exists(SciezkaPlik))
            {
                WPFMessages.Error.Show(Teksty.Bledy.Wysylanie.BladPlikNieIstnieje, this);
                wynik = false;
            }

            return wynik;
        }

        private void ButtonWyslij_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The To field is read again here, so edits made since the field last lost focus
                // are included in what gets validated and sent.
                ListaOdbiorcow = OdczytajOdbiorcow();
                if (WalidacjaDoPolWprowadzenia() == true)
                {
                    switch (Konfiguracja.SposobWysylaniaDrukow)
                    {
                        case PocztaSposobWysylaniaDrukow.KLIENT_POCZTOWY:
                            WyslijPrzezMapi();
                            break;
                        case PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR:
                            WyslijPrzezSmtp();
                            break;
                        default:
                            // Reached for any configured mode other than the two handled senders;
                            // nothing is sent.
                            WPFMessages.Error.Show(String.Format(Teksty.Bledy.Wysylanie.BladNiezdefiniowanyTypWysylaniaWiadomosci, Konfiguracja.SposobWysylaniaDrukow.ToString()), this);
                            break;
                    }
                }
            }
            finally
            {
                // The recipient list is emptied after every click, whatever the outcome. A
                // later click reads the recipients again from the Do field.
                ListaOdbiorcow.Clear();
            }
        }

        /// <summary>
        /// Builds an instruction text appended to the message body, used only for the NORDAZO print
        /// format. For example, SMTP mode with NORDAZO gives the HTML variant, mail-program mode
        /// with NORDAZO gives the text variant, and any other format gives an empty string.
        /// </summary>
        private String OptionalStringToAppend()
        {
            String extraInformation;

            switch (Konfiguracja.SposobWysylaniaDrukow)
            {
                case PocztaSposobWysylaniaDrukow.KLIENT_POCZTOWY:
                    if (FormatDruku == FormatDruku.NORDAZO) extraInformation = Teksty.Informacje.Wysylanie.InformacjaJakOtworzycPlikNordazoWersjaTxt;
                    else
                    {
                        extraInformation = String.Empty;
                    }
                    break;
                case PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR:
                    if (FormatDruku == FormatDruku.NORDAZO) extraInformation = Teksty.Informacje.Wysylanie.InformacjaJakOtworzycPlikNordazoWersjaHtml;
                    else
                    {
                        extraInformation = String.Empty;
                    }
                    break;
                default:
                    extraInformation = String.Empty;
                    break;
            }
            return extraInformation;
        }

        /// <summary>
        /// Adds every recipient as a To recipient and the file as an attachment, then sends. A
        /// return code of 0 means success and sets DialogResult, which closes this dialog.
        /// </summary>
        private void WyslijPrzezMapi()
        {
            // wysyłanie mailem za pośrednictwem programu pocztowego
            MapiInterop mapiOperacje = new MapiInterop();

            foreach (var odbiorcaEmail in ListaOdbiorcow)
                mapiOperacje.DodajOdbiorce(odbiorcaEmail, MapiRecipClassEnum.MAPI_TO);

            mapiOperacje.DodajZalacznik(SciezkaPlik);
            Int32 kodBledu = mapiOperacje.WyslijWiadomosc(PoleTematTextBox.Text.Trim(), PoleTrescTextBox.Text.Trim() + OptionalStringToAppend());
            if (kodBledu != 0)
            {
                // A code missing from KodyBledow yields an empty description instead of a failed
                // lookup, so the error box still appears.
                String opisBledu = mapiOperacje.KodyBledow.Keys.Contains(kodBledu) ? mapiOperacje.KodyBledow[kodBledu] : String.Empty;
                WPFMessages.Error.Show(Teksty.Bledy.Wysylanie.BladPrzyWysylaniuEmaila, opisBledu, this);
            }
            else
                DialogResult = true;
        }

        /// <summary>
        /// Sends in the background of a modal progress window. The logger writes status lines into
        /// the text block shown in that window, and the window cannot be closed until the send
        /// action reaches its finally block.
        /// </summary>
        private void WyslijPrzezSmtp()
        {
            // The lambda captures this variable, not its current null value, so it uses the window
            // that is assigned just before ShowDialog.
            MessageWindow window = null;
            TextBlock messageField = MessageCore.GenerateTextBlock(true);
            TextBlockStatusLogger logger = new TextBlockStatusLogger(messageField);
            MessageParameters messageParameters = new MessageParameters
            {
                WindowType = default(WindowType),
                Title = Teksty.Informacje.Wysylanie.InformacjaTrwaWysylanie
            };
            messageParameters.AllowToClose = false;
            messageParameters.OwnerWindow = this;
            messageParameters.MessageContent = messageField;
            messageParameters.AutoScrollMessageField = true;
            messageParameters.ActionToPerform = async () =>
            {
                try
                {
                    logger.Log(true, Teksty.Informacje.Wysylanie.InformacjaTrwaWysylanie);
                    // Yields once before the send work starts, giving the window a chance to show
                    // the status line logged above.
                    await TaskEx.Delay(1);
                    var message = new BraneTor.Poczta.MailService(Konfiguracja);
                    foreach (String email in ListaOdbiorcow) message.AddRecipient(email);
                    message.AddAttachment(SciezkaPlik);
                    // The constant is used as a regex pattern, so each occurrence of that literal
                    // text in the body is replaced with the replacement constant.
                    String messageContent = Regex.Replace(PoleTrescTextBox.Text.Trim(), WzorzecTresci, ZamianaTresci);
                    PocztaRodzajeKopiiWiadomosci kopiaWiadomosci = PocztaRodzajeKopiiWiadomosci.BRAK_KOPII;
                    // The checkbox is hidden in the mail-program mode, so a copy can only be
                    // requested in SMTP mode when the box is ticked.
                    if (checkBoxKopiaSmtp.IsVisible && checkBoxKopiaSmtp.IsChecked.Value)
                    {
                        kopiaWiadomosci = PocztaRodzajeKopiiWiadomosci.SMTP;
                    }
                    message.Send(PoleTematTextBox.Text.Trim(), messageContent + OptionalStringToAppend(), kopiaWiadomosci);
                    logger.Log(true, Teksty.Informacje.Wysylanie.SendingMessageCompleted);
                }
                catch (Exception e)
                {
                    // The exception message goes into the status log, and the full error details
                    // are attached to the progress window for the user to inspect.
                    logger.Log(false, e.Message);
                    messageParameters.MessageDetails = MessageCore.GenerateTextBlock(e.ErrorInfo(), true);
                }
                finally
                {
                    // Closing is allowed again whatever happened. On error the window stays open
                    // with a summary line; on success it is closed and this dialog reports
                    // success.
                    messageParameters.AllowToClose = true;
                    if (logger.ThereWasError)
                    {
                        logger.LogSummaryMessage(false, Teksty.Bledy.Wysylanie.BladPrzyWysylaniuEmaila);
                    }
                    else
                    {
                        window.Close();
                        DialogResult = true;
                    }
                }
            };
            window = new MessageWindow(messageParameters);
            window.ShowDialog();
        }

        /// <summary>
        /// In SMTP mode, From is editable and prefilled with the configured address, and the copy
        /// box starts ticked if the configuration asks for SMTP copies. In any other mode, From is
        /// disabled with a note and the copy box is hidden.
        /// </summary>
        private void OknoWiadomoscEmail_OnLoaded(object sender, RoutedEventArgs e)
        {
            switch (Konfiguracja.SposobWysylaniaDrukow)
            {
                case PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR:
                    PoleOdTextBox.IsEnabled = true;
                    PoleOdTextBox.Text = Konfiguracja.AdresEmail;
                    if (Konfiguracja.RodzajKopiiWiadomosci == PocztaRodzajeKopiiWiadomosci.SMTP)
                        checkBoxKopiaSmtp.IsChecked = true;
                    break;
                default:
                    PoleOdTextBox.IsEnabled = false;
                    PoleOdTextBox.Text = Teksty.Informacje.Wysylanie.InformacjaWysylanieNadawcaBedzieUstawionyWProgramiePocztowym;
                    checkBoxKopiaSmtp.Visibility = Visibility.Hidden;
                    break;
            }

            // Only the file name is shown; the full path stays in SciezkaPlik.
            PoleZalacznikTextBox.Text = System.IO.Path.GetFileName(SciezkaPlik);
        }

        /// <summary>
        /// Gives early feedback when leaving the To field. The result is ignored because Send
        /// validates again, and an empty field is skipped so that tabbing past it raises no error.
        /// </summary>
        private void PoleDoTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(PoleDoTextBox.Text) == false)
            {
                ListaOdbiorcow = OdczytajOdbiorcow();

                ProceedWithEmailsValidation();
            }
        }

        private List<String> OdczytajOdbiorcow()
        {
            return PoleDoTextBox.Text
                .Split(new[] { ";", BazaKontrahentowProject.Teksty.Bledy.Wspolne.LiniaPionowaWSrodku }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x => x.Length > 0)
                .ToList();
        }

        /// <summary>
        /// An empty field or an empty list gives the "cannot be empty" error. Otherwise the first
        /// invalid address shows one format error and stops the loop.
        /// </summary>
        private Boolean ProceedWithEmailsValidation()
        {
            Boolean wynik = true;
            if (!String.IsNullOrEmpty(PoleDoTextBox.Text) && ListaOdbiorcow.Any())
            {
                foreach (var email in ListaOdbiorcow)
                {
                    if (!FormatValidator.EmailIsValid(email))
                    {
                        WPFMessages.Error.Show(String.Format(BazaKontrahentowProject.Teksty.Bledy.Wspolne.NieprawidłowyFormat, NazwaPolaDo), this);
                        wynik = false;
                        break;
                    }
                }
            }
            else
            {
                WPFMessages.Error.Show(String.Format(Teksty.Bledy.Inne.BladPoleNieMozeBycPuste, NazwaPolaDo), this);
                wynik = false;
            }

            return wynik;
        }

        /// <summary>
        /// After the picker is confirmed with at least one contact, the To field is replaced, not
        /// appended to. The emails are joined with the separator that OdczytajOdbiorcow splits on,
        /// so two contacts give "a" + separator + "b".
        /// </summary>
        private void buttonWybieranieAdresata_OnClick(object sender, RoutedEventArgs e)
        {
            OknoKontrahentAdresaci oknoKontrahentAdresaci = new OknoKontrahentAdresaci();
            oknoKontrahentAdresaci.Owner = this;
            if (oknoKontrahentAdresaci.ShowDialog() == true)
            {
                if (oknoKontrahentAdresaci.ListaKontaktow != null && oknoKontrahentAdresaci.ListaKontaktow.Any())
                {
                    PoleDoTextBox.Text = String.Empty;
                    ListaOdbiorcow = oknoKontrahentAdresaci.ListaKontaktow.Select(x => x.Email).ToList();
                    for (Int32 i = 0; i < ListaOdbiorcow.Count; i++)
                    {
                        PoleDoTextBox.Text = PoleDoTextBox.Text + ListaOdbiorcow[i];
                        if (i < ListaOdbiorcow.Count - 1)
                            PoleDoTextBox.Text = PoleDoTextBox.Text + BazaKontrahentowProject.Teksty.Bledy.Wspolne.LiniaPionowaWSrodku;
                    }
                }
            }
        }
    }
}

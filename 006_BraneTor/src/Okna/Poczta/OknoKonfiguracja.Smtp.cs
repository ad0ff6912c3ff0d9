/*
 * Event handlers for the SMTP part of the mail configuration window keep its controls consistent
 * with the user's choices. The SMTP switch handlers enable or disable the settings group boxes,
 * and turning SMTP off also resets every field to a fresh KonfiguracjaSmtp's defaults. The
 * authentication and encryption combo handlers unlock the credential fields and fill in the
 * default port. A separate handler checks the e-mail address format.
 */
using BazaKontrahentowProject.Teksty;
using BraneTor.Narzedziowe;
using BraneTor.Teksty;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using WpfHelper;
using System.Net.Mail;
using System.ServiceModel;
using ConfigurableProxy.Entities;
using WzoryDrukowUstawienia.Konfiguracja;
using WzoryDrukowUstawienia.Enums;

namespace BraneTor.Okna.Poczta
{
    public partial class OknoKonfiguracja
    {
        
        private void UwierzytelnianieCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The selected item is cast back to the enum, so the null check must come first. Only
            // NORMALNE_HASŁO unlocks the credentials; any other mode also clears them, so no stale
            // user name or password stays behind.
            if (UwierzytelnianieCombo.SelectedItem != null
                && (KonfiguracjaUzytkownikaProjekt.Enums.PocztaTrybyUwierzytelniania)UwierzytelnianieCombo.SelectedItem == PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
            {
                this.UzytkownikTextBox.IsEnabled = true;
                this.HasloTextBox.IsEnabled = true;
            }
            else
            {
                this.UzytkownikTextBox.IsEnabled = false;
                this.UzytkownikTextBox.Text = String.Empty;
                this.HasloTextBox.IsEnabled = false;
                this.HasloTextBox.Password = String.Empty;
            }
        }

        private void WlaczUstawieniaSmtp(object sender, System.Windows.RoutedEventArgs e)
        {
            this.UstawieniaOgolneGroupBox.IsEnabled = true;
            this.ZabezpieczeniaUwierzytelnianieGroupBox.IsEnabled = true;
            this.KopiaGroupBox.IsEnabled = true;
        }

        /// <summary>
        /// Turning SMTP off also unticks the copy option and clears the address, server and
        /// credential fields, so nothing entered earlier survives a later re-enable.
        /// </summary>
        private void WylaczUstawieniaSmtp(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ZabezpieczeniaUwierzytelnianieGroupBox.IsEnabled = false;
            this.UstawieniaOgolneGroupBox.IsEnabled = false;

            this.KopiaGroupBox.IsEnabled = false;
            this.checkBoxKopiaSmtp.IsChecked = false;

            this.AdresEmailTextBox.Text = String.Empty;
            this.AdresSerweraTextBox.Text = String.Empty;

            this.UzytkownikTextBox.Text = String.Empty;
            this.HasloTextBox.Password = String.Empty;

            var domyslnaKonfiguracja = new KonfiguracjaSmtp();

            this.UwierzytelnianieCombo.SelectedItem = domyslnaKonfiguracja.TrybUwierzytelniania;

            this.SzyfrowanieCombo.SelectedItem = domyslnaKonfiguracja.TrybSzyfrowania;
            this.PortDomyslnyLabel.Content = domyslnaKonfiguracja.DomyslnePortyStmp[domyslnaKonfiguracja.TrybSzyfrowania];

            this.PortTextBox.Text = this.PortDomyslnyLabel.Content.ToString();
        }

        private void SzyfrowanieCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Port 0 is shown when nothing is selected or the lookup throws, for example when the
            // selected mode has no entry in DomyslnePortyStmp.
            int port = 0;

            if (this.SzyfrowanieCombo.SelectedItem != null)
            {
                try
                {
                    port =
                        KonfiguracjaUzytkownika.Smtp.DomyslnePortyStmp[(PocztaTrybySzyfrowania)this.SzyfrowanieCombo.SelectedItem];
                }
                catch
                {
                    port = 0;
                }
            }

            this.PortDomyslnyLabel.Content = port;
            this.PortTextBox.Text = port.ToString();
        }

        private void SprawdzAdresEmail(object sender, System.Windows.RoutedEventArgs e)
        {
            // An empty address passes without a message; only a non-empty address that fails the
            // format check shows an error.
            if (!String.IsNullOrEmpty(this.AdresEmailTextBox.Text)
                && !BraneTor.Narzedziowe.FormatValidator.EmailIsValid(this.AdresEmailTextBox.Text))
                WPFMessages.Error.Show(String.Format(BazaKontrahentowProject.Teksty.Bledy.Wspolne.NieprawidłowyFormat, "adresu e-mail"), this);
        }
    }
}

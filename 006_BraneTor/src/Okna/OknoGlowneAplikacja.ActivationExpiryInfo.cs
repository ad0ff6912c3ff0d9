/*
 * Shows the main window's activation dialogs: a warning when a subscription-type activation is
 * near its end or has ended, an information dialog built from a caller-supplied message and
 * number, and the configuration window on request. PokazInformacjeOKoncuAktywacji reads
 * _aktywacjaAplikacjiInfo and the settings in _obslugaRejestruAktywacji, builds a TextBlock for
 * whichever case applies, and shows it modally through MessageWindow. It then writes the remind-me
 * choice and the current time back to _obslugaRejestruAktywacji, so the near-end warning appears
 * at most once per calendar day. Both dialog builders attach Open_Hyperlink to a store link.
 */
using ApplicationUpdateChecker.Interfaces;
using BraneTor.Enums;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;


namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowne.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool PokazInformacjeOKoncuAktywacji()
        {
            bool result = false;
            // Returns false, meaning no dialog was shown, unless _aktywacjaAplikacjiInfo is set and
            // RodzajAktywacjiInt equals 2.
            if (_aktywacjaAplikacjiInfo == null || _aktywacjaAplikacjiInfo.RodzajAktywacjiInt != 2)
            {
                return result;
            }

            // Ceiling rounds partial days up, so 2.1 days left becomes 3. It also turns -0.5 into
            // 0, so the expired branch below, which needs 0 or fewer, also covers part of the
            // first day past the end.
            int iloscDni = (int)Math.Ceiling(_aktywacjaAplikacjiInfo.DniDoKonca);
            // Returns early while more days remain than the first-reminder threshold. For example,
            // with a threshold of 14, having 20 days left shows nothing.
            if (iloscDni > UstawieniaProgram.PrzypomnieniePierwszeKoniecAbonamentu)
            {
                return result;
            }

            // Both stay null unless a branch below fills them. If infoBlock is still null
            // afterwards, no dialog is shown and the method returns false.
            TextBlock infoBlock = null;
            Hyperlink hyperlink = null;
            bool przypomnienie = false;

            // The near-end case needs three things: the activation is still active, reminders are
            // enabled, and the last display was not today. Only the date part is compared, so a
            // second call on the same day skips this branch.
            if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA
                && _obslugaRejestruAktywacji.AktywacjaPokazPrzypomnienieKoniecAktywacji
                && _obslugaRejestruAktywacji.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec.Date != DateTime.Now.Date)
            {
                przypomnienie = true;
                infoBlock = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    TextAlignment = TextAlignment.Center
                };
                // The content is the day count, a line break, the order text, and then the store
                // link inline.
                infoBlock.Inlines.Add(iloscDni.ToString());
                infoBlock.Inlines.Add(Environment.NewLine);
                infoBlock.Inlines.Add(Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaAktywacjaZblizajacySieKoniecZamow);

                hyperlink = new Hyperlink();
                hyperlink.Inlines.Add("Przejdź do UMAWIANIA WIZ ");
                hyperlink.NavigateUri = new Uri(UstawieniaProgram.LinkSklepZamowLicencje);
                // The handler is detached after the dialog closes, so the link object does not
                // keep a reference to this window.
                hyperlink.RequestNavigate += Open_Hyperlink;
                infoBlock.Inlines.Add(hyperlink);
            }

            // StanAktywacji cannot equal both AKTYWNA and NIEAKTYWNA, so at most one of the two
            // branches builds infoBlock.
            if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.NIEAKTYWNA && iloscDni <= 0)
            {
                infoBlock = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap
                };
                // The date shown is the day after DataDo. For example, a DataDo of 31 March is
                // formatted as 01.04 plus the year, using dd.MM.yyyy with Polish culture.
                DateTime dataDo = _aktywacjaAplikacjiInfo.DataDo.AddDays(1.0);
                infoBlock.Inlines.Add(string.Format(Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaAktywacjaKoniec, dataDo.ToString("dd.MM.yyyy", CultureInfo.GetCultureInfo("pl-PL"))));
            }

            if (infoBlock != null)
            {
                // The remind-me checkbox is shown and pre-checked only for the near-end reminder.
                // The expired warning offers no way to opt out.
                MessageParameters messageParameters = new MessageParameters
                {
                    OwnerWindow = this,
                    WindowType = WindowType.Warning,
                    Title = Nordazo.AktywacjaAplikacji.Texts.Window.AktywacjaNastapilKoniecCzasu,
                    MessageContent = infoBlock,
                    ShowRemindMeLater = przypomnienie,
                    CheckRemindMeLater = przypomnienie
                };
                MessageWindow messageWindow = new MessageWindow(messageParameters);
                messageWindow.ShowDialog();
                Response response = messageWindow.Response;
                // True means a dialog was shown, whatever the user answered.
                result = true;
                if (przypomnienie)
                {
                    // If the user clears the checkbox, the flag becomes false and later calls skip
                    // the near-end branch. The timestamp blocks a repeat on the same day.
                    _obslugaRejestruAktywacji.AktywacjaPokazPrzypomnienieKoniecAktywacji = response.RemindMeLater;
                    _obslugaRejestruAktywacji.AktywacjaDataOstatnieWyswietlenieZblizajacySieKoniec = DateTime.Now;
                }
            }

            if (hyperlink != null)
            {
                hyperlink.RequestNavigate -= Open_Hyperlink;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PokazInformacjeOZblizajacymSieKoncuAktywaji(string textMessage, string numberText)
        {
            // Clears any cursor override, such as a wait cursor, so the modal dialog shows the
            // normal pointer.
            Mouse.OverrideCursor = null;

            StackPanel stackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            // MaxWidth shrinks by one unit per character of numberText, so "12" gives 368. A
            // longer message is trimmed with an ellipsis instead of wrapping.
            TextBlock messageBlock = new TextBlock
            {
                TextTrimming = TextTrimming.CharacterEllipsis,
                MaxWidth = 370 - numberText.Length,
                TextAlignment = TextAlignment.Center
            };
            messageBlock.Inlines.Add(new Bold(new Run("")));
            messageBlock.Inlines.Add(textMessage);
            // The number sits to the right of the message in the horizontal panel.
            TextBlock numberBlock = new TextBlock();
            numberBlock.Inlines.Add(numberText);
            stackPanel.Children.Add(messageBlock);
            stackPanel.Children.Add(numberBlock);

            TextBlock infoBlock = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center
            };
            infoBlock.Inlines.Add(new Bold(new Run("Pozostało aktywacji aplikacji:")));
            infoBlock.Inlines.Add(Environment.NewLine);
            infoBlock.Inlines.Add(new Bold(new Run("")));
            infoBlock.Inlines.Add(Environment.NewLine);
            infoBlock.Inlines.Add(Environment.NewLine);

            // Setting TextDecorations to null removes the default hyperlink underline and leaves
            // red bold text.
            Hyperlink hyperlink = new Hyperlink
            {
                Foreground = Brushes.Red,
                FontWeight = FontWeights.Bold,
                TextDecorations = null
            };
            hyperlink.Inlines.Add("");
            hyperlink.NavigateUri = new Uri(UstawieniaProgram.LinkSklepZamowLicencje);
            hyperlink.RequestNavigate += Open_Hyperlink;

            // The negative top margin pulls this block 10 units up toward infoBlock.
            TextBlock content = new TextBlock
            {
                Margin = new Thickness(0.0, -10.0, 0.0, 0.0),
                TextAlignment = TextAlignment.Left
            };
            content.Inlines.Add("");
            content.Inlines.Add(Environment.NewLine);
            content.Inlines.Add("");
            content.Inlines.Add(hyperlink);

            // Stacks the header row, the info text and the link block vertically. A negative
            // bottom margin of 5 tightens the space above the dialog buttons.
            StackPanel stackPanel4 = new StackPanel();
            stackPanel4.Children.Add(stackPanel);
            stackPanel4.Children.Add(infoBlock);
            stackPanel4.Children.Add(content);
            stackPanel4.Margin = new Thickness(0.0, 0.0, 0.0, -5.0);

            MessageParameters messageParameters = new MessageParameters
            {
                OwnerWindow = this,
                WindowType = WindowType.Information,
                Title = "Informacja",
                MessageContent = stackPanel4
            };
            MessageWindow messageWindow = new MessageWindow(messageParameters);
            // The response is not read, so the dialog is purely informational.
            messageWindow.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Open_Hyperlink(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // In this class the handler is attached only to Hyperlink objects, so sender is the
            // clicked link. Process.Start hands the URI string to the shell's default handler.
            System.Diagnostics.Process.Start((sender as Hyperlink).NavigateUri.ToString());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool SelfCertReval(object obj, X509Certificate cert, X509Chain chain, SslPolicyErrors ssl)
        {
            // Accepts a server certificate only when validation reported no errors. Any name
            // mismatch, chain error or missing certificate causes a rejection.
            return ssl == SslPolicyErrors.None;
        }

        /// <summary>
        /// Method celem jest wyswietlenie okna konfiguracji 
        /// </summary>
        /// <param name="senderWindow">Okno wykonujące wywołanie metody</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowConfigurationWindow(Window senderWindow)
        {
            // The calling window closes only when WyswietlOknoKonfiguracjaAplikacji reports true. Otherwise it
            // stays open.
            if (WyswietlOknoKonfiguracjaAplikacji(ZakladkiUstawienia.BAZA_DANYCH, true))
            {
                // Closes the caller only after the configuration window reports true.
                senderWindow.Close();
            }
        }
    }
}

/*
 * A WPF control that lists recently opened forms, newest first, and lets the user reopen or remove
 * each entry. Wypelnij loads the list from the OstatnioOtwarteDruki store and binds it to the
 * items control. The hyperlink handlers either open an entry through the main window, from the
 * cloud or from a local path, or delete it from the store. For packages with several main forms, a
 * rich label is built when the hyperlink loads and copied into a tooltip on its parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using BraneTor.Entities;
using BraneTor.OstatnioOtwarte;
using BraneTorCloudStorage.Entities;
using BraneTor.Okna;
using BraneTor.Teksty.Bledy;
using WzoryDrukowMechanizmy;
using WPFMessages;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// Kontrolka zawierająca listę ostatnio otwieranych deklaracji.
    /// </summary>
    public partial class PoleOstatnioOtwarteDruki
    {
        /// <summary>
        /// Main window passed in by the constructor; every open and reload request goes through it.
        /// </summary>
        private OknoGlowneAplikacja _glowneOkno;

        public PoleOstatnioOtwarteDruki(OknoGlowneAplikacja glowneOkno)
        {
            InitializeComponent();
            _glowneOkno = glowneOkno;
        }

        public System.Collections.IEnumerable ListaDrukow
        {
            get { return DrukiItemsControl.ItemsSource; }
            private set { DrukiItemsControl.ItemsSource = value; }
        }
        /// <summary>
        /// Wypełnia zawartość kolekcji wierszy do wyświetlenia.
        /// </summary>
        /// <returns>true jeżeli udało się załadować listę ostatnio otwieranych plików</returns>
        public bool Wypelnij()
        {
            var x = OstatnioOtwarteDruki.ToObject();
            if (x == null)
                return false;
            // The rows are cleared before the emptiness check, so an empty store blanks the list
            // and returns false. A null store returns false and leaves the current rows as they
            // are.
            ListaDrukow = null;
            if (!x.Lista.Any())
                return false;
            // OrderByDescending is deferred, so the ordering runs when the items control
            // enumerates the source.
            ListaDrukow = x.Lista.OrderByDescending(it => it.DataOtwarcia);
            return true;
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            var hyperlink = sender as Hyperlink;
            if (hyperlink != null && hyperlink.Tag != null)
            {
                var druk = hyperlink.Tag as OstatnioOtwartyDruk;
                if (druk != null && druk.Sciezka != null)
                {
                    // Cloud info takes precedence: such an entry is opened from the cloud even
                    // though it also has a local path.
                    if (druk.PackageCloudInfo != null)
                    {
                        _glowneOkno.PackageOpenFromCloud(druk.PackageCloudInfo, false);
                    }
                    else
                    {
                        string path = druk.Sciezka;
                        if (!string.IsNullOrEmpty(path))
                        {
                            if (File.Exists(path))
                            {
                                _glowneOkno.OpenPackage(new PackageOpenParams { Sciezka = path });
                            }
                            else
                            {
                                // A file that no longer exists is removed from the store and
                                // reported by file name. The list is then rebuilt so the dead row
                                // disappears.
                                OstatnioOtwarteDruki.Usun(path);
                                WPFMessages.Error.Show(string.Format(Inne.BladBrakDrukuWLokalizacji, System.IO.Path.GetFileName(path)), Application.Current.MainWindow);
                                Wypelnij();
                            }
                        }
                    }
                }
            }
            // Set on every path, including entries that were ignored.
            e.Handled = true;
        }

        private void HyperlinkOnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            var hyperlink = sender as Hyperlink;
            if (hyperlink != null && hyperlink.Tag != null)
            {
                OstatnioOtwartyDruk druk = hyperlink.Tag as OstatnioOtwartyDruk;
                if (druk != null)
                {
                    // Instead of calling Wypelnij, the main window is asked to reload its recent
                    // list after the removal.
                    OstatnioOtwarteDruki.Usun(druk.Sciezka);
                    _glowneOkno.StartPageReloadLastOpened();
                }
            }
            e.Handled = true;
        }

        private void Hyperlink_Loaded(object sender, RoutedEventArgs e)
        {
            Hyperlink_Loaded(sender as Hyperlink);
        }

        private void Hyperlink_Loaded(Hyperlink hyperlink)
        {
            if (hyperlink == null)
                return;
            var druk = hyperlink.Tag as OstatnioOtwartyDruk;
            // Only packages with more than one main form get the extra label.
            if (druk == null || druk.DrukiGlowneWPaczce == null || !druk.WieleDrukowGlownychWPaczce)
                return;
            var textBlock = new TextBlock {HorizontalAlignment = HorizontalAlignment.Stretch};
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextTrimming = TextTrimming.CharacterEllipsis; //zostaną tylko 3 kropki na końcu

            for (int i = 0; i < druk.DrukiGlowneWPaczce.Count; i++) //dorzuc nazwe druku
            {
                var drukInPaczka = druk.DrukiGlowneWPaczce[i];
                // A null element ends the method, and nothing is added to the hyperlink.
                if (drukInPaczka == null)
                    return;

                if (!String.IsNullOrEmpty(drukInPaczka.NazwaSkrocona))
                {
                    textBlock.Inlines.Add(new Run
                    {
                        FontWeight = FontWeights.Bold,
                        Text = drukInPaczka.NazwaSkrocona,
                    });
                    // The separator follows the bold short name only when a short name exists. A
                    // null separator becomes an empty string.
                    textBlock.Inlines.Add(drukInPaczka.Separator ?? "");
                }
                if (!String.IsNullOrEmpty(drukInPaczka.Nazwa))
                    textBlock.Inlines.Add(new Run { Text = drukInPaczka.Nazwa });

                // The glyph goes between entries, not after the last one, so three forms give two
                // glyphs.
                if (i < druk.DrukiGlowneWPaczce.Count - 1) //wstaw separator
                    textBlock.Inlines.Add("\uF2C0");
            }

            string tekst = DrukProgramMechanizmy.GetTextFromInlines(textBlock.Inlines);
            // The check counts characters of the flattened inline text. At 241 or more, the height
            // is capped at 35, so the wrapped text is cut off with the ellipsis trimming.
            if (tekst.Count() > 240)
                textBlock.Height = 35;

            hyperlink.Inlines.Add(textBlock);
            // The tooltip on the enclosing TextBlock shows the full, untrimmed copy of the label.
            UstawPodpowiedz(textBlock, hyperlink.Parent as TextBlock);
        }

        private void UstawPodpowiedz(TextBlock zrodlo, TextBlock cel)
        {
            try
            {
                var podpowiedz = new TextBlock();
                podpowiedz.TextWrapping = TextWrapping.Wrap;
                // If the copy of the inlines fails, no tooltip is set.
                if (!DrukProgramMechanizmy.CopyInlinesCollection(zrodlo, podpowiedz).Success)
                    return;
                // If the hyperlink's parent is not a TextBlock, cel is null here and the exception
                // is swallowed below, so no tooltip appears.
                cel.ToolTip = new ToolTip { Content = podpowiedz, MaxWidth = 500 };
                // The duration is in milliseconds, so the tooltip stays up for 50 seconds.
                ToolTipService.SetShowDuration(cel, 50000);
            }
            catch
            {
            }
        }
    }
}

/*
 * Reads tab-order and page data from the form's pages, and writes values into a control found by
 * its id. The tab-index queries flatten Strony into their Kontrolki, keep the focusable ones and
 * take the largest TabIndex, floored at zero. KontrolkaUstawWartosc picks a path by the control's
 * kind and, for text boxes, by its value type. Those paths hand off to private formatters that
 * convert the value with the regional CultureInfo and fill Text, or show an error dialog and a
 * marker text. KontrolkaUstawSlownik fills a text box from a dictionary entry, showing its caption
 * or its key according to the control's display mode.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using DrukProject.Enums;
using DrukProject.Import.Interfaces;
using DrukProject.Interfejsy;
using ExceptionExtensionProject;
using System;
using System.Linq;
using System.Windows;
using WzoryDrukowUstawienia;
using WPFMessages;
using ClassExtensionProject;
using System.Xml.Serialization;

namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, System.ComponentModel.INotifyPropertyChanged , IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        #region Metody
        #region Metody - Tabindex

        /// <summary>
        /// Computes the same result as TabIndexMax(). It returns the largest TabIndex among
        /// focusable controls on every page, or 0 when there are no pages or no focusable controls.
        /// For example, indices -1, 3 and 7 give 7, while only -2 gives Math.Max(-2, 0) = 0.
        /// </summary>
        public int EvalIndexMax()
        {
            if (Strony.Any())
            {
                // The query is deferred, so Any and Max each walk all pages and controls again.
                var wszystkieIndeksyTablic = Strony.SelectMany(strony => strony.Kontrolki).Where(kontrolka => kontrolka.Focusable).Select(kontrolka => kontrolka.TabIndex);
                return wszystkieIndeksyTablic.Any() ? Math.Max(wszystkieIndeksyTablic.Max(), 0) : 0;
            }
            else
            {
                return 0;
            }
        }

        public int TabIndexMax()
        {
            if (Strony.Any())
            {
                var wszystkieIndeksyTablic = Strony.SelectMany(strony => strony.Kontrolki).Where(kontrolka => kontrolka.Focusable).Select(kontrolka => kontrolka.TabIndex);
                return wszystkieIndeksyTablic.Any() ? Math.Max(wszystkieIndeksyTablic.Max(), 0) : 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts the controls of every page whose Numer matches, so pages that share a number are
        /// pooled. An unknown page number gives 0.
        /// </summary>
        public int TabIndexMax(int numerStrony)
        {
            if (StronaJest(numerStrony))
            {
                var wszystkieIndeksyTablic = Strony.Where(s => s.Numer == numerStrony).SelectMany(strony => strony.Kontrolki).Where(kontrolka => kontrolka.Focusable).Select(kontrolka => kontrolka.TabIndex);
                return wszystkieIndeksyTablic.Any() ? Math.Max(wszystkieIndeksyTablic.Max(), 0) : 0;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Metody - Strony

        public bool StronaJest(int numerStrony)
        {
            return Strony.Any(s => s.Numer == numerStrony);
        }

        /// <summary>
        /// Returns the first page with that number, or null when none matches.
        /// </summary>
        public Strona StronaPobierz(int numerStrony)
        {
            return Strony.Where(s => s.Numer == numerStrony).FirstOrDefault();
        }

        #endregion

        #region Metody - Kontrolki

        /// <summary>
        /// Returns without a change when the id matches no control or the control has an empty Id.
        /// Control kinds that the switch does not list are left untouched.
        /// </summary>
        public void KontrolkaUstawWartosc(string id, object wartosc)
        {
            Kontrolka kontrolka = KontrolkaById(id);

            if (kontrolka == null || string.IsNullOrEmpty(kontrolka.Id))
            {
                return;
            }
            else
            {
                RodzajKontrolki ktrolka = kontrolka.Rodzaj;

                switch (ktrolka)
                {
                    case RodzajKontrolki.TextBox:

                        // INT, DECIMAL, CZAS and DATACZAS go to formatters. Every other value type
                        // is written as the raw ToString text.
                        if (kontrolka.TypWartosci == TypWartosci.INT)
                        {
                            PoprawIntNaText(kontrolka, wartosc);
                        }
                        else
                            if (kontrolka.TypWartosci == TypWartosci.DECIMAL)
                            {
                                PoprawDecimalNaText(kontrolka, wartosc);
                            }
                            else
                                if (kontrolka.TypWartosci == TypWartosci.CZAS ||
                                    kontrolka.TypWartosci == TypWartosci.DATACZAS)
                                {
                                    PoprawDataCzasNaText(kontrolka, wartosc);
                                }
                                else
                                {
                                    kontrolka.Text = wartosc.ToString();
                                }

                        break;
                    case RodzajKontrolki.RadioButton:
                    case RodzajKontrolki.CheckBox:
                        // Convert.ToBoolean on a string accepts only "True" or "False" in any
                        // letter case. Any other text throws FormatException.
                        kontrolka.IsChecked = Convert.ToBoolean(wartosc.ToString());
                        break;
                    case RodzajKontrolki.ListBox:
                    case RodzajKontrolki.ComboBox:
                        kontrolka.Text = wartosc.SafeToString();
                        break;
                }

                return;
            }
        }

        /// <summary>
        /// Text ends up empty when the value is null or fails DataParsujTest. Otherwise the date is
        /// formatted with FormatWartosci if that is set, and if not, with the string made from the
        /// value type enum used as the pattern.
        /// </summary>
        private void PoprawDataCzasNaText(Kontrolka kontrolka, object g)
        {
            string wynik = string.Empty;

            if (g != null && DataParsujTest(g.ToString()))
            {
                DateTime dataParsowana = Convert.ToDateTime(g, WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo);
                if (!kontrolka.FormatWartosci.IsNullOrEmpty())
                {
                    wynik = dataParsowana.ToString(kontrolka.FormatWartosci);
                }
                else
                {
                    wynik = dataParsowana.ToString(kontrolka.TypWartosci.EnumToStringPodziwSpacje(), WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo);
                }
            }

            kontrolka.Text = wynik;
        }

        private void PoprawDecimalNaText(Kontrolka kontrolka, object g)
        {
            decimal value;

            // An empty value is treated as zero, so "" is shown as "0".
            if (g.ToString().IsNullOrEmpty())
            {
                g = 0;
            }

            try
            {
                // Parses with the regional culture. Under a culture with a comma decimal
                // separator, "12,5" becomes 12.5 and is written back as "12,5".
                value = Convert.ToDecimal(g, WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo);
            }
            catch
            {
                // Parse failures do not propagate. The user sees a dialog owned by the main
                // window, and the control shows the marker text "Niepoprawna wartość".
                Error.Show("Wartość " + g.ToString() + " nie jest poprawną wartością dziesiętną" + Environment.NewLine + "Wprowadź poprawną wartość.", Application.Current.MainWindow);
                kontrolka.Text = "Niepoprawna wartość";
                return;
            }
            // Only text boxes receive the formatted number.
            if (kontrolka.Rodzaj == RodzajKontrolki.TextBox)
            {
                kontrolka.Text = value.ToString(WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo);
            }
        }

        private void PoprawIntNaText(Kontrolka kontrolka, object g)
        {
            int value;
            if (String.IsNullOrEmpty(g.ToString())) g = 0;
            // TryParse uses the current thread culture and integer style, so "12.0" or a value
            // beyond Int32 range fails and shows the error. The regional culture is used only when
            // formatting the output.
            if (Int32.TryParse(g.ToString(), out value))
            {
                if (kontrolka.Rodzaj == RodzajKontrolki.TextBox)
                {
                    kontrolka.Text = value.ToString(WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo);
                    return;
                }
            }
            else
            {
                Error.Show("Wartość " + g.ToString() + " nie jest poprawną wartością całkowitą" + Environment.NewLine + "Wprowadź poprawną wartość.", Application.Current.MainWindow);
                kontrolka.Text = "Niepoprawna wartość";
                return;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void KontrolkaUstawSlownik(string id, DictionaryValue slownik, bool licencjaKomercyjna = true)
        {
            Kontrolka kontrolka = KontrolkaById(id);

            if (kontrolka == null || string.IsNullOrEmpty(kontrolka.Id))
                return;

            if (slownik == null || string.IsNullOrEmpty(slownik.Key))
            {
                kontrolka.Text = string.Empty;
                kontrolka.KodSlownika = string.Empty;
                return;
            }

            string idSlownika = slownik.Key;

            string captionSlownika;

            if (licencjaKomercyjna && !string.IsNullOrEmpty(slownik.UserValue))
            {
                captionSlownika = slownik.UserValue;
            }
            else
            {
                captionSlownika = slownik.Value;
            }

            // An empty caption leaves the control entirely unchanged, including its previous
            // dictionary code.
            if (string.IsNullOrEmpty(captionSlownika))
                return;

            // Controls that are not text boxes are never filled from a dictionary.
            if (kontrolka.Rodzaj != RodzajKontrolki.TextBox)
                return;

            // With no dictionary kind set, only the caption is shown, and KodSlownika keeps its
            // earlier value.
            if (kontrolka.RodzajSlownika == RodzajSlownika.BRAK_DANYCH)
            {
                kontrolka.Text = captionSlownika;
                return;
            }

            // The code is stored before the display mode is checked. A mode other than WARTOSC or
            // KOD therefore updates the code but leaves Text as it was.
            kontrolka.KodSlownika = idSlownika;

            if (kontrolka.SposobWyswietlaniaSlownika == SposobyWyswietlaniaSlownika.WARTOSC)
            {
                kontrolka.Text = captionSlownika;
                return;
            }

            if (kontrolka.SposobWyswietlaniaSlownika == SposobyWyswietlaniaSlownika.KOD)
            {
                kontrolka.Text = idSlownika;
                return;
            }
        }
        #endregion
        #endregion
    }

}

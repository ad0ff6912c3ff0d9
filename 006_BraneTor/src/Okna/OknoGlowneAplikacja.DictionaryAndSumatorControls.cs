/*
 * Shows two helpers on the form's canvas layer, each for one field: a dictionary popup that lists
 * values, and a narrow button that opens a calculator window to sum up the field. Both entry
 * points first check the given GUID against the currently loaded form and, on a mismatch, only
 * hide their helper. The dictionary path reads values through an NHibernate session, builds a list
 * with a blank first entry, preselects the field's current value and places the popup under the
 * field. The button is given OpenSumatorWithParentValue as its SumatorShow delegate, so clicking
 * it runs that method. An accepted calculator writes its sum back to the field, can make the field
 * read-only and triggers the form's calculations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ExceptionExtensionProject;
using WPFMessages;
using WPFMessages.Windows;
using WPFMessages.Entities;
using WPFMessages.Enums;
using BraneTor.Helpers;
using Nordazo.AktywacjaAplikacji;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using ApplicationUpdateChecker.Interfaces;
using DrukProject;
using DrukProject.Enums;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTorSharedResources.Controls.Slownik.Entities;
using BraneTorSumator.Entities;
using BraneTorSumator.Views;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId,
        IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        #region Metody

        /// <summary>
        /// Opens the dictionary popup for a field. When the field has no dictionary kind, the
        /// method returns and the popup keeps whatever state it had.
        /// </summary>
        private void UstawienieKontrolki(Guid formularzGuid, Control textBox)
        {
            if (AktualnyDruk.IdentyfikatorDruku != formularzGuid)
            {
                ZamknijSlownik();
                return;
            }

            RodzajSlownika rodzajSlownika = GetRodzajSlownika(textBox);

            if (rodzajSlownika == RodzajSlownika.BRAK_DANYCH) return;

            #region Wyświetlenie słownika

            // The popup is created once and reused. It is added to the canvas layer only when it
            // has no parent, so it is never added twice.
            if (Slownik.Parent == null)
            {
                warstwaKontrolkiDruku.Children.Add(Slownik);
            }

            Slownik.Visibility = Visibility.Visible;
            // Tag keeps the name of the field the popup now serves.
            Slownik.Tag = textBox.Name;

            #endregion

            #region Ustalenie dostepności spisu deklaracji na podstawie uprawnień

            Slownik.LicencjaKomercyjna = _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna;

            #endregion

            // Forces a layout pass so ActualWidth is known before UstawPolozenieSlownika uses it
            // to keep the popup inside the page.
            if (Slownik.ActualWidth <= 0)
                Slownik.UpdateLayout();

            using (var session = NHibernateSessionManager.Instance.OpenSession())
            {
                #region Pobranie słownika

                var dictionaryCollection = new ObservableCollection<DictionaryValue>();

                #region Pobranie listy danych do wyświetlenia

                // The dictionary row is looked up by the enum's numeric value.
                var slownik = session.Get<BazaKontrahentowProject.Entities.Slownik>((int)rodzajSlownika);

                List<BazaKontrahentowProject.Entities.DictionaryValue> dictionaryValues = new List<BazaKontrahentowProject.Entities.DictionaryValue>();

                // The TKodGminy kind takes its values from SlownikHelper. Other kinds use the
                // stored values sorted by Key.
                if (rodzajSlownika == RodzajSlownika.TKodGminy)
                    dictionaryValues = SlownikHelper.GminyKolekcjaZeSlownika;
                else if (slownik != null && slownik.Values != null && slownik.Values.Any())
                    dictionaryValues = slownik.Values.OrderBy(o => o.Key).ToList();

                #endregion

                // The warning also appears for TKodGminy when no dictionary row exists, because
                // slownik is checked for every kind.
                if (slownik == null || dictionaryValues == null || !dictionaryValues.Any())
                {
                    ZamknijSlownik();
                    UstawFokus(scrollViewer);

                    var parametry = new MessageParameters();
                    var okno = new MessageWindow(parametry);

                    var tekst = new TextBlock { TextWrapping = TextWrapping.Wrap };
                    tekst.Inlines.Add("");

                    var przycisk = new Button { Content = "", Height = 23, Width = 120 };
                    // Handlers run in the order they were added: the check runs first, then the
                    // warning window closes.
                    przycisk.Click += ButtonSprawdzSlownikiBazowe_Click;
                    przycisk.Click += (sender, args) => okno.Close();

                    parametry.OwnerWindow = this;
                    parametry.WindowType = WindowType.Warning;
                    parametry.Title = "";
                    parametry.MessageContent = tekst;
                    parametry.AddButton(przycisk);

                    okno.ShowDialog();
                    return;
                }

                foreach (var item in dictionaryValues)
                    dictionaryCollection.Add(new DictionaryValue { Kod = item.Key, Wartosc = item.Value, WartoscUzytkownika = item.UserValue, DodatkowyOpis = item.DodatkowyOpis });

                // Clears the search text left over from the previously opened field.
                Slownik.SearchedText = string.Empty;
                // Inserted after copying, so an entry with no code or value is always first in the
                // list.
                dictionaryCollection.Insert(0, new DictionaryValue());
                Slownik.DictionaryCollection = dictionaryCollection;
                Slownik.SetHeader(slownik.HeaderName);

                #endregion

                #region Ustawienie wpisanej wcześniej wartości

                // Preselection first matches the field text against Kod. For example, text "12"
                // selects the item whose code is "12". If that fails, it tries WartoscUzytkownika.
                // With no match, or an empty field, SetItem receives null.
                DictionaryValue searchedDictionaryValue = null;

                var search = (textBox as TextBox).Text;

                if (!string.IsNullOrEmpty(search))
                    searchedDictionaryValue = dictionaryCollection.FirstOrDefault(w => w.Kod == search);

                if (searchedDictionaryValue == null)
                {
                    var wartosc = (textBox as TextBox).Text;

                    if (!string.IsNullOrEmpty(wartosc))
                        searchedDictionaryValue = dictionaryCollection.FirstOrDefault(w => w.WartoscUzytkownika == wartosc);
                }

                Slownik.SetItem(searchedDictionaryValue);

                #endregion

                UstawPolozenieSlownika(Slownik, textBox);
                Slownik.SetFocusOnSearchField();
            }
        }

        #region Obsługa zamnkięcia słownika (element kliknięty poza słownikiem, element nie widoczny, nowy formularz ładowany)

        /// <summary>
        /// Only collapses the popup. It stays in the canvas children, so the next
        /// UstawienieKontrolki reuses it.
        /// </summary>
        private void ZamknijSlownik()
        {
            if (Slownik.Visibility == Visibility.Visible)
            {
                Slownik.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        /// <summary>
        /// Wstawia kontrolkę sumatora na ekran
        /// </summary>
        /// <param name="formularzGuid">GUID formularza</param>
        /// <param name="textBox">Kontrolka Textbox, która da ownera</param>
        private void UstawienieSumatorOpener(Guid formularzGuid, Control textBox)
        {
            // Any failure while placing the button is shown as an error dialog owned by this
            // window instead of being rethrown.
            try
            {
                if (AktualnyDruk.IdentyfikatorDruku != formularzGuid)
                {
                    UkryjSumatorOpener();
                    return;
                }

                if (SumatorOpener.Parent == null)
                {
                    warstwaKontrolkiDruku.Children.Add(SumatorOpener);
                }

                SumatorOpener.Visibility = Visibility.Visible;

                SumatorOpener.FormId = formularzGuid;

                SumatorOpener.Zoom = zoomSlider.Value;

                SumatorOpener.ObiektParent = textBox;

                // Clicking the button later calls OpenSumatorWithParentValue with the form id and
                // the field.
                SumatorOpener.SumatorShow = OpenSumatorWithParentValue;

                // Width is fixed at 12 and height follows the field's rendered height, so the
                // button matches the field vertically.
                SumatorOpener.Width = 12;
                SumatorOpener.Height = textBox.ActualHeight;

                if (SumatorOpener.ActualWidth <= 0)
                    SumatorOpener.UpdateLayout();

                checkToCentreSumatorControl(SumatorOpener, textBox);
            }
            catch (Exception ex)
            {
                Error.Show(BraneTorSumator.Texts.Errors.ErrorOpeningSumatorButton, ExceptionExtension.ErrorInfo(ex), this);
            }
        }

        /// <summary>
        /// Otwiera nowe okno Sumatora i wkleja do kontrolki
        /// </summary>
        /// <param name="formularzGuid">GUID formularza</param>
        /// <param name="textBox">Kontrolka Textbox, która da ownera</param>
        private void OpenSumatorWithParentValue(Guid formularzGuid, Control textBox)
        {
            try
            {
                // A click from a form that is no longer current is ignored.
                if (AktualnyDruk.IdentyfikatorDruku != formularzGuid)
                    return;

                var parametryOkna = new MessageParameters();

                var w = new MessageWindow(parametryOkna);

                // The field's Name is used as the key to find its control model in the loaded
                // form.
                var kontrolka = AktualnyDruk.Druk.KontrolkaByGuid((textBox as TextBox).Name);

                // Passes the control's decimal places and whether the calculator should use them.
                // The window is passed as well.
                var parentControlData = new ParentControlData(kontrolka.LiczbaMiejscPoPrzecinku, kontrolka.SumatorMiejscaPoPrzecinku == SumatorRodzajeMiejscPoPrzecinku.TAK_JAK_W_KONTROLCE, w);

                var sumator = new SumatorControl(parentControlData, new DostawcaDrukowProject.Helpers.SerializationTester());

                // Loads the result stored earlier and the field's current text, so editing
                // continues from them.
                sumator.SetSumatorData(kontrolka.SumatorResult, kontrolka.Text);

                var nazwaOpisowa = string.IsNullOrEmpty(kontrolka.NazwaOpisowa) ? string.Empty : kontrolka.NazwaOpisowa;

                // Window height is the calculator's rectangle height plus 30. For example, 400
                // gives 430.
                var wysokosc = sumator.RectangleHeight() + 30;//wysokosc calego okna
                SumatorHelper.CreateParametersForSumatorWindow(parametryOkna, nazwaOpisowa, sumator, (int)wysokosc);
                SumatorHelper.SumatorPrepareWindow(w, textBox, parametryOkna, this, wysokosc, sumator);

                w.ShowDialog();

                // The result is accepted on OK, on SumatorOk or when DialogResult is true. A null
                // DialogResult counts as not accepted.
                if (w.Response.ResponseEnum == ResponseEnum.OK || w.Response.ResponseEnum == ResponseEnum.SumatorOk || (w.DialogResult ?? false))
                {
                    // Recalculates before storing, so the control keeps the updated totals.
                    sumator.SumatorResult.Recalculate();
                    kontrolka.SumatorResult = sumator.SumatorResult;
                    SetReadOnlyByPartialResults((SumatorResult)kontrolka.SumatorResult, textBox);

                    // The field is found on the canvas by the control's Guid. A null sum writes an
                    // empty text.
                    var poleDruku = ZnajdzUiElementByGuid(warstwaKontrolkiDruku, kontrolka.Guid) as UIElement;
                    var poleTekstowe = poleDruku as TextBox;
                    poleTekstowe.Text = sumator.SumatorResult.SumaryResult?.ToString() ?? String.Empty;

                    // Updates the form model from the field, then returns focus to the form view.
                    AktualnyDruk.UpdateControl(textBox);
                    GlowneOknoScrollViewerUstawFocus(AktualnyDruk);
                }
                else
                {
                    // On cancel, the stored result is reapplied unchanged, so read-only state and
                    // calculations stay consistent.
                    SetReadOnlyByPartialResults((SumatorResult)kontrolka.SumatorResult, textBox);
                }
            }
            catch (Exception e)
            {
                Error.Show(BraneTorSumator.Texts.Errors.ErrorOpeningSumator, ExceptionExtension.ErrorInfo(e), this);
            }
        }

        /// <summary>
        /// The field becomes read-only only when a result exists and has partial results. A null
        /// result leaves it editable. Form calculations rerun in both cases.
        /// </summary>
        private void SetReadOnlyByPartialResults(SumatorResult sumatorResult, Control textBox)
        {
            (textBox as TextBox).IsReadOnly = sumatorResult != null && sumatorResult.CheckIfThereAreAnyPartialResults();
            AktualnyDruk.ObliczeniaPrzelicz();
        }

        /// <summary>
        /// Places the button just right of the field, with its bottom aligned to the field's
        /// bottom, using Canvas Right and Bottom offsets.
        /// </summary>
        private void checkToCentreSumatorControl(Control sumator, Control textBox)
        {
            var zoomBazowy = BraneTorSharedResources.Properties.Settings.Default.Zoom;
            // Converts the button width by the base zoom over the slider value. For example, 12 ×
            // 1 / 2 gives 6.
            var szerokosc = sumator.ActualWidth * zoomBazowy / zoomSlider.Value;

            // The offset from the layer's right edge puts the button's right edge at the field's
            // left plus the field width plus the button width. The field's Width is used here, not
            // ActualWidth.
            var odPrawej = warstwaKontrolkiDruku.ActualWidth - Canvas.GetLeft(textBox) - textBox.Width - sumator.Width;
            var odDolu = warstwaKontrolkiDruku.ActualHeight - Canvas.GetTop(textBox) - textBox.ActualHeight;

            // If the offset plus the width reaches the layer width, the button would start at or
            // before the left edge. It is then clamped to start 1 unit inside.
            if (!(odPrawej + szerokosc < warstwaKontrolkiDruku.ActualWidth))
                odPrawej = warstwaKontrolkiDruku.ActualWidth - szerokosc - 1;

            Canvas.SetRight(sumator, odPrawej);
            Canvas.SetBottom(sumator, odDolu);

            UstawFokus(sumator);
        }

        /// <summary>
        /// Places the dictionary popup under the field it serves, moved left when it would leave the page.
        /// </summary>
        private void UstawPolozenieSlownika(Control slownik, Control textBox)
        {
            // Example: with a layer of 800, a popup of 300 and a field left of 600, 900 exceeds
            // 800, so left becomes 500. A popup wider than the layer is held at 0.
            double lewa = Canvas.GetLeft(textBox);
            if (lewa + slownik.ActualWidth > warstwaKontrolkiDruku.ActualWidth)
                lewa = Math.Max(0, warstwaKontrolkiDruku.ActualWidth - slownik.ActualWidth);
            Canvas.SetLeft(slownik, lewa);
            Canvas.SetTop(slownik, Canvas.GetTop(textBox) + textBox.ActualHeight);
        }

        /// <summary>
        /// The button stays visible while the pointer is over it, so moving from the field onto the
        /// button does not hide it.
        /// </summary>
        private void UkryjSumatorOpener()
        {
            if (SumatorOpener.Visibility == Visibility.Visible)
            {
                if (!SumatorOpener.IsMouseOver)
                {
                    SumatorOpener.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion // metody
    }
}

/*
 * Part of the Kontrahent window's code-behind: it validates bound text boxes, keeps the dictionary
 * combo boxes in step, and handles Enter and Space key presses. WalidujTextBox finds the entity
 * property a text box is bound to and runs entity validation on it. For the NIP, REGON and PESEL
 * fields it sets the NipIsInvalid, RegonIsInvalid or PeselIsInvalid flag instead of showing a
 * message box. Each dictionary field has a plain ComboBox, which is collapsed, and a
 * ComboBoxWithFilter that the user works with. Selection changes are copied between the two in
 * both directions. A Wojewodztwa choice reloads the gmina list for the same address kind, and a
 * country other than Ustawienia.KodPl clears that address's domestic fields.
 */
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using DostawcaDrukowProject;
using ExceptionExtensionProject;
using System;
using System.Windows;
using BazaKontrahentowProject.Teksty.Bledy;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Linq;
using WzoryDrukowUstawienia;
using System.ComponentModel;
using DostawcaDrukowProject.Calculations.Helpers;
using BazaKontrahentowProject;
using DostawcaDrukowProject.Calculations;
using BazaKontrahentowProject.Validation;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTorSharedResources.Controls;


namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        #region Textboxes

        /// <summary>
        /// Validates one text box against the rules of the Kontrahent entity property it is bound
        /// to. The local valid flag starts true and only the NIP, REGON and PESEL branches can
        /// clear it.
        /// </summary>
        private void WalidujTextBox(TextBox textBox)
        {
            // sprawdzenie poprawnosci danych
            bool valid = true;

            // Returns without validating while _zmianaWToku is set or when no text box was given.
            if (_zmianaWToku || textBox == null)
            {
                return;
            }

            // The Text binding supplies the property path, so a text box without a Text binding
            // cannot be mapped to a property and is left alone.
            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null)
            {
                return;
            }

            // The path must equal a property name exactly for the NIP, REGON or PESEL checks below
            // to match. A nested or prefixed path falls through to the generic branch.
            string sciezka = bindingExpression.ParentBinding.Path.Path;

            // SessionHelper.Validate is given the property path and the text as typed, not the
            // value already stored on the entity. A null or empty result means the generic rules
            // passed.
            var walidacja = SessionHelper.Validate<BazaKontrahentowProject.Entities.Kontrahent>(new ValidationParameter(bindingExpression.ParentBinding.Path.Path, textBox.Text));

            // nip
            bool jestNip = string.Compare(sciezka, MembersOf<BazaKontrahentowProject.Entities.Kontrahent>.GetName(k => k.Nip)) == 0;
            // regon
            bool jestRegon = string.Compare(sciezka, MembersOf<BazaKontrahentowProject.Entities.Kontrahent>.GetName(k => k.Regon)) == 0;
            // pesel
            bool jestPesel = string.Compare(sciezka, MembersOf<BazaKontrahentowProject.Entities.Kontrahent>.GetName(k => k.Pesel)) == 0;

            // Generic errors on NIP, REGON or PESEL only clear valid, so the field is flagged in
            // place. Errors on any other field are listed in an error box owned by this window,
            // and no flag is set for them.
            if (walidacja != null && walidacja.Any())
            {
                if (jestNip || jestRegon || jestPesel)
                {
                    valid = false;
                }
                else
                {
                    WPFMessages.Error.Show(Wspolne.ValidationErrorMessage(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.NaprawBledy, walidacja), this);
                }
            }

            // The NIP-specific check runs only after the generic rules passed. For example, text
            // that passes Validate but fails _validator.NipIsValid leaves valid false, so
            // NipIsInvalid becomes true.
            if (jestNip && valid)
            {
                valid = _validator.NipIsValid(textBox.Text);
            }

            // At most one flag is written, and it is always written for a matched field. If all
            // checks pass, valid stays true, which clears a flag left set by an earlier failed
            // entry.
            if (jestNip)
            {
                NipIsInvalid = !valid;
            }
            else if (jestPesel)
            {
                PeselIsInvalid = !valid;
            }
            else if (jestRegon)
            {
                RegonIsInvalid = !valid;
            }
        }

        #endregion

        #region SelectionChanged events

        /// <summary>
        /// Both the Loaded and SelectionChanged handlers of the basic and correspondence
        /// Wojewodztwa boxes reload gminy. This way a Wojewodztwo already chosen when the window
        /// opens filters the list too, not only a later user choice.
        /// </summary>
        private void comboBoxWojewodztwa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZaladujGminyWojewodztwa(sender as ComboBox, RodzajAdresu.ADRES_PODSTAWOWY);
        }

        private void comboBoxWojewodztwa_Loaded(object sender, RoutedEventArgs e)
        {
            ZaladujGminyWojewodztwa(sender as ComboBox, RodzajAdresu.ADRES_PODSTAWOWY);
        }

        private void comboBoxWojewodztwaKorespondencja_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZaladujGminyWojewodztwa(sender as ComboBox, RodzajAdresu.ADRES_DO_KORESPONDENCJI);
        }

        private void comboBoxWojewodztwaKorespondencja_Loaded(object sender, RoutedEventArgs e)
        {
            ZaladujGminyWojewodztwa(sender as ComboBox, RodzajAdresu.ADRES_DO_KORESPONDENCJI);
        }

        /// <summary>
        /// Each dictionary field follows one pattern: a change in the plain ComboBox is pushed into
        /// its filtered partner, and a change in the filtered box is copied back into the plain
        /// ComboBox. Loaded handlers run the first direction so the filtered box starts on the
        /// plain box's item.
        /// </summary>
        private void comboBoxGminy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxGminyZFiltrem);
        }

        private void comboBoxGminyZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxGminy);
        }

        private void comboBoxGminyZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxGminy, sender as ComboBoxWithFilter);
        }

        private void comboBoxKraje_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxKrajeZFiltrem);
        }

        private void comboBoxKrajeZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxKraje);
            // The chosen country is copied into the plain box first, then the basic address's
            // domestic fields are cleared if that country is not Ustawienia.KodPl.
            WyczyscDaneAdresuZagranicznego(sender as ComboBoxWithFilter, RodzajAdresu.ADRES_PODSTAWOWY);
        }

        private void comboBoxKrajeZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxKraje, sender as ComboBoxWithFilter);
        }

        private void comboBoxGminyKorespondencja_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxGminyKorespondencjaZFiltrem);
        }

        private void comboBoxGminyKorespondencjaZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxGminyKorespondencja);
        }

        private void comboBoxGminyKorespondencjaZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxGminyKorespondencja, sender as ComboBoxWithFilter);
        }

        private void comboBoxKrajeKorespondencja_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxKrajeKorespondencjaZFiltrem);
        }

        private void comboBoxKrajeKorespondencjaZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxKrajeKorespondencja, sender as ComboBoxWithFilter);
        }

        private void comboBoxKrajeKorespondencjaZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxKrajeKorespondencja);
            // Same two steps as the basic address, applied to the correspondence address fields.
            WyczyscDaneAdresuZagranicznego(sender as ComboBoxWithFilter, RodzajAdresu.ADRES_DO_KORESPONDENCJI);
        }

        private void comboBoxKrajeKorespondencja_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxKrajeKorespondencja, sender as ComboBoxWithFilter);
        }

        private void comboBoxUrzadSkarbowy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxUrzedySkarboweZFiltrem);
        }

        private void comboBoxUrzedySkarboweZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxUrzadSkarbowy);
        }

        private void comboBoxUrzedySkarboweZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxUrzadSkarbowy, sender as ComboBoxWithFilter);
        }

        private void comboBoxNaczelnikUrzeduSkarbowego_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxNaczelnikUrzeduSkarbowegoZFiltrem);
        }

        private void comboBoxNaczelnikUrzeduSkarbowegoZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxNaczelnikUrzeduSkarbowego);
        }

        private void comboBoxNaczelnikUrzeduSkarbowegoZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxNaczelnikUrzeduSkarbowego, sender as ComboBoxWithFilter);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Sets the ItemsSource of the gmina filter box that matches the address kind. Any
        /// exception, including one thrown while filtering, is shown as a WczytywanieGmin error
        /// instead of leaving this event handler.
        /// </summary>
        private void ZaladujGminyWojewodztwa(ComboBox comboBox, RodzajAdresu rodzaj)
        {
            try
            {
                var value = comboBox.SelectedItem;

                // With no Wojewodztwo selected, the gmina box gets the full dictionary collection,
                // so clearing the Wojewodztwo removes the filter.
                if (value == null)
                {
                    if (rodzaj == RodzajAdresu.ADRES_PODSTAWOWY)
                    {
                        comboBoxGminyZFiltrem.ItemsSource = SlownikHelper.GminyKolekcjaZeSlownika;
                    }
                    else if (rodzaj == RodzajAdresu.ADRES_DO_KORESPONDENCJI)
                    {
                        comboBoxGminyKorespondencjaZFiltrem.ItemsSource = SlownikHelper.GminyKolekcjaZeSlownika;
                    }
                    return;
                }

                // A selection that is not a DictionaryValue, or has no Value, leaves the current
                // gmina list unchanged.
                var wojewodztwoSlownik = value as DictionaryValue;
                if (wojewodztwoSlownik == null || wojewodztwoSlownik.Value == null)
                {
                    return;
                }

                // Only the first two characters of the Value are used as the filter key, for
                // example "ABxyz" filters by "AB". A Value shorter than two characters throws
                // here, and the catch below reports it.
                string wojewodztwo = wojewodztwoSlownik.Value.Substring(0, 2);

                if (rodzaj == RodzajAdresu.ADRES_PODSTAWOWY)
                {
                    comboBoxGminyZFiltrem.ItemsSource = SlownikHelper.GminyKolekcjaZeSlownikaFiltrWojewodztwa(wojewodztwo);
                }
                else if (rodzaj == RodzajAdresu.ADRES_DO_KORESPONDENCJI)
                {
                    comboBoxGminyKorespondencjaZFiltrem.ItemsSource = SlownikHelper.GminyKolekcjaZeSlownikaFiltrWojewodztwa(wojewodztwo);
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.WczytywanieGmin, ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Collapses the plain ComboBox and mirrors its selected item into the filtered box.
        /// Collapsing it on every call keeps only the filtered box visible.
        /// </summary>
        private void SynchronizujComboBoxZFiltrem(ComboBox comboBoxReal, ComboBoxWithFilter comboBoxCustom)
        {
            if (comboBoxReal == null || comboBoxCustom == null)
            {
                return;
            }

            comboBoxReal.Visibility = Visibility.Collapsed;
            // The item is copied before the text because the displayed text is set separately
            // through SetSelectedText.
            comboBoxCustom.SelectedItem = comboBoxReal.SelectedItem;

            var wybrany = comboBoxReal.SelectedItem as DictionaryValue;
            if (wybrany == null)
            {
                comboBoxCustom.SetSelectedText(string.Empty);
                return;
            }

            string text;
            // The displayed text prefers UserValue and falls back to Value when UserValue is null
            // or empty. For example, UserValue "" with Value "X" shows "X".
            if (!string.IsNullOrEmpty(wybrany.UserValue))
            {
                text = wybrany.UserValue;
            }
            else
            {
                text = wybrany.Value;
            }

            comboBoxCustom.SetSelectedText(text);
        }

        /// <summary>
        /// Same steps as SynchronizujComboBoxZFiltrem, except that the text shown is always Value
        /// and UserValue is ignored.
        /// </summary>
        private void SynchronizujComboBoxZFiltremWartoscia(ComboBox comboBoxReal, ComboBoxWithFilter comboBoxCustom)
        {
            if (comboBoxReal == null || comboBoxCustom == null)
            {
                return;
            }

            comboBoxReal.Visibility = Visibility.Collapsed;
            comboBoxCustom.SelectedItem = comboBoxReal.SelectedItem;

            var wybrany = comboBoxReal.SelectedItem as DictionaryValue;
            if (wybrany == null)
            {
                comboBoxCustom.SetSelectedText(string.Empty);
                return;
            }

            comboBoxCustom.SetSelectedText(wybrany.Value);
        }

        /// <summary>
        /// This is the reverse direction: it writes the filtered box's selection into the plain
        /// ComboBox, whose SelectedItem is what the rest of the window reads. A missing box on
        /// either side does nothing.
        /// </summary>
        private void PrzepiszWybranyElement(ComboBoxWithFilter comboBoxCustom, ComboBox comboBoxReal)
        {
            if (comboBoxCustom == null || comboBoxReal == null)
            {
                return;
            }

            comboBoxReal.SelectedItem = comboBoxCustom.SelectedItem;
        }

        /// <summary>
        /// Clears the postal code, Wojewodztwo and gmina of the given address kind once a country
        /// other than Ustawienia.KodPl is chosen. No selection, a non-DictionaryValue item, or the
        /// KodPl key leaves the data as it is.
        /// </summary>
        private void WyczyscDaneAdresuZagranicznego(ComboBoxWithFilter comboBoxKrajow, RodzajAdresu rodzaj)
        {
            if (comboBoxKrajow == null || comboBoxKrajow.SelectedItem == null)
            {
                return;
            }

            var kraj = comboBoxKrajow.SelectedItem as DictionaryValue;
            if (kraj == null || kraj.Key == Ustawienia.KodPl)
            {
                return;
            }

            if (rodzaj == RodzajAdresu.ADRES_PODSTAWOWY)
            {
                // The Kontrahent properties are reset, and the gmina filter box text is cleared
                // explicitly, since its displayed text is set separately from its item.
                Kontrahent.WojewodztwoSlownik = null;
                Kontrahent.KodPocztowy = string.Empty;
                Kontrahent.GminaSlownik = null;
                comboBoxGminyZFiltrem.SetSelectedText(string.Empty);
            }
            else if (rodzaj == RodzajAdresu.ADRES_DO_KORESPONDENCJI)
            {
                Kontrahent.WojewodztwoKorespondencjaSlownik = null;
                Kontrahent.KodPocztowyKorespondencja = string.Empty;
                Kontrahent.GminaKorespondencjaSlownik = null;
                comboBoxGminyKorespondencjaZFiltrem.SetSelectedText(string.Empty);
            }
        }
        #endregion

        #region KeyDown Events

        /// <summary>
        /// Turns Enter into focus navigation: Enter moves to the next element and Shift+Enter to
        /// the previous one. Every other key passes through untouched.
        /// </summary>
        private void AddKontrahent_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // poprzez wcisniety enter
            if (e.Key != Key.Enter)
            {
                return;
            }

            var keyDownActiveElement = e.OriginalSource as UIElement;

            // Enter on a ComboBoxItem is not handled here, so it still picks the item in an open
            // drop-down list.
            if (keyDownActiveElement == null || keyDownActiveElement is ComboBoxItem)
            {
                return;
            }

            // Marking the key handled in the preview phase stops the Enter press from reaching the
            // focused control or the window, so moving focus is its only effect.
            e.Handled = true;

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                keyDownActiveElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }
            else
            {
                keyDownActiveElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Marks only the Space key as handled, which blocks it for the controls using this
        /// handler. Any other key is left unhandled and passes through.
        /// </summary>
        private void BlokadaSpacji_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = e.Key == Key.Space;
        }
        #endregion
    }
}

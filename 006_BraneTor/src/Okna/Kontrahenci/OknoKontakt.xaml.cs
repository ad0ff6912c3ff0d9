/*
 * A WPF dialog for editing a Kontakt, either an existing one or a new one prefilled from a
 * Kontrahent. The Kontakt is the DataContext. Each edited text box's binding is remembered in
 * zmienioneBindowania, and those values are written back to the Kontakt only when Zapisz succeeds.
 * Zapisz first validates all six fields through SessionHelper.Validate and then calls UpdateSource
 * on the remembered bindings. The czyzmiany flag is raised by text edits, source updates and
 * Kontakt.PropertyChanged, and it also drives whether OK is enabled. Window_Closing reads that
 * flag and asks whether to save before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Validation;
using System.Windows.Data;
using BraneTor.Teksty;
using BazaKontrahentowProject.Teksty;
using ExceptionExtensionProject;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontakt.xaml
    /// </summary>
    public partial class OknoKontakt : Window
    {
        #region Constructor

        /// <summary>
        /// The given instance is edited in place and later becomes the DataContext.
        /// </summary>
        public OknoKontakt(Kontakt kontakt)
        {
            InitializeComponent();
            Kontakt = kontakt;
        }

        /// <summary>
        /// Only Nazwa, Imie and Nazwisko are copied from the contractor into a new Kontakt.
        /// </summary>
        public OknoKontakt(Kontrahent kontrahent)
        {
            InitializeComponent();
            this.Kontakt = new Kontakt();
            this.Kontakt.Nazwa = kontrahent.Nazwa;
            // Blank first names are dropped and the rest are trimmed and joined: "Jan " and "Anna"
            // give "Jan i Anna", "Jan " and "" give "Jan", and two blanks give an empty string.
            this.Kontakt.Imie = string.Join(" i ", new[] { kontrahent.Imie1, kontrahent.Imie2 }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()).ToArray());
            this.Kontakt.Nazwisko = kontrahent.Nazwisko;
        }

        #endregion Constructor

        //Lista bindowan zmienionych kontrolek
        List<BindingExpression> zmienioneBindowania = null;

        private Kontakt kontakt;

        #region Properties

        public Kontakt Kontakt
        {
            get { return kontakt; }
            private set { kontakt = value; }
        }
        #endregion Properties

        /// <summary>
        /// Read by Window_Closing to decide whether to prompt before closing.
        /// </summary>
        bool czyzmiany = false;

        #region Events

        private void BindingSourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            SetChanged(true);
        }

        /// <summary>
        /// Clears the change flag after the first render, so edits recorded while the window was
        /// being filled do not count as user changes.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            SetChanged(false);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, and Window_Closing then sees a true result
            // and closes without prompting.
            if (!Zapisz()) return;
            this.DialogResult = true;
        }

        private bool Zapisz()
        {
            try
            {
                // Validation runs before anything is written, so an invalid field leaves the
                // Kontakt untouched.
                List<string> bledywalidacji = WalidujDane();

                if (bledywalidacji.Any())
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Wspolne.ValidationErrorMessage(BazaKontrahentowProject.Teksty.Bledy.Kontakt.NaprawBledy, bledywalidacji), this);
                    return false;
                }

                if (zmienioneBindowania != null && zmienioneBindowania.Any())
                {
                    // Writes each edited text box's value into the Kontakt. Clearing the list
                    // afterwards stops a second Zapisz from writing them again.
                    foreach (var kontrolabrednabindowania in zmienioneBindowania)
                        kontrolabrednabindowania.UpdateSource();

                    zmienioneBindowania.Clear();
                }

                return true;
            }
            catch (Exception bladzapisudanych)
            {
                // Errors from validation or from UpdateSource are shown, and false is returned so
                // the caller keeps the window open.
                WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontakt.ZapisDanych, bladzapisudanych.ErrorInfo(), this);
                return false;
            }
        }

        /// <summary>
        /// Walidacja wszystkich kontrolek na oknie
        /// </summary>
        /// <returns></returns>
        private List<string> WalidujDane()
        {
            //Lista parametrow walidacji wszystkich kontrolek
            List<ValidationParameter> vp = new List<ValidationParameter>(5);

            //Dodanie param. walidacji sprawdzajacych
            vp.AddRange(new[] { new ValidationParameter(Imie.GetBindingExpression(TextBox.TextProperty), Imie.Text.Trim()),
                                new ValidationParameter(Nazwisko.GetBindingExpression(TextBox.TextProperty), Nazwisko.Text.Trim()),
                                new ValidationParameter(Nazwa.GetBindingExpression(TextBox.TextProperty),Nazwa.Text.Trim()),
                                new ValidationParameter(Telefon.GetBindingExpression(TextBox.TextProperty), Telefon.Text.Trim()),
                                new ValidationParameter(Fax.GetBindingExpression(TextBox.TextProperty), Fax.Text.Trim()),
                                new ValidationParameter(Email.GetBindingExpression(TextBox.TextProperty), Email.Text.Trim())
            });

            //Instancja validacji bledami walidacji
            List<string> bledywalidacji = SessionHelper.Validate<Kontakt>(vp);

            //Walidacja czy wszystkie kontrolki zawieraja jakas wartosc
            if (!bledywalidacji.Any() && string.IsNullOrEmpty(Imie.Text.Trim() + Nazwisko.Text.Trim()
                 + Nazwa.Text.Trim() + Telefon.Text.Trim() + Fax.Text.Trim() + Email.Text.Trim()))
                bledywalidacji.Add(BazaKontrahentowProject.Teksty.Bledy.Kontakt.WypelnijPrzynajmniejJednoPole);

            // All six trimmed values are validated together against the Kontakt rules. The "fill
            // at least one field" error is added only when there is no other error and all six
            // fields are blank or whitespace.
            return bledywalidacji;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InicjalizujOkno();
        }

        /// <summary>
        /// Ustawienie kontekstu danych i podpiecie zdarzen kontaktu
        /// </summary>
        private void InicjalizujOkno()
        {
            // A fresh list is created on every load, which discards any earlier pending bindings.
            zmienioneBindowania = new List<BindingExpression>();
            // Reset first, so a null Kontakt leaves no stale DataContext.
            this.DataContext = null;
            if (Kontakt == null) return;
            this.DataContext = Kontakt;
            // Removing before adding keeps a single subscription if Loaded runs more than once.
            Kontakt.PropertyChanged -= this.OnPropertyChangedHandler;
            Kontakt.PropertyChanged += this.OnPropertyChangedHandler;
        }

        private void OnPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            SetChanged(true);
        }

        /// <summary>
        /// With no changes, or with DialogResult already true, the window closes at once. Otherwise
        /// a non-Yes answer closes it and discards the edits, a Yes with a successful Zapisz closes
        /// it with true, and a Yes with a failed Zapisz cancels the close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool zamknij = false;
            bool wynik = DialogResult ?? false;

            if (!czyzmiany || wynik)
                zamknij = true;
            else if (Question.Show(BraneTor.Teksty.Pytania.Kontakt.CzyPotwierdzicZmiany, this).ResponseEnum != WPFMessages.Enums.ResponseEnum.Yes)
                zamknij = true;
            else if (Zapisz())
            {
                wynik = true;
                zamknij = true;
            }
            else
                e.Cancel = true;

            if (!zamknij) return;

            // Unsubscribes only when the window really closes, because a cancelled close keeps
            // editing alive.
            if (Kontakt != null)
                Kontakt.PropertyChanged -= this.OnPropertyChangedHandler;

            // In the discard path wynik stays false, so the caller receives false.
            DialogResult = wynik;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb == null)
                return;

            BindingExpression be = BindingOperations.GetBindingExpression(tb, TextBox.TextProperty);

            if (be == null)
                return;

            // Created on demand because TextChanged can fire before Window_Loaded creates the
            // list.
            if (zmienioneBindowania == null)
                zmienioneBindowania = new List<BindingExpression>();

            // Each binding is stored once, however many times its text changes.
            if (!zmienioneBindowania.Contains(be))
                zmienioneBindowania.Add(be);

            SetChanged(true);
        }

        /// <summary>
        /// Ustawia czy sa zmiany na ekranie i wlacza lub wylacza mozliwosc zapisania zmian
        /// </summary>
        /// <param name="v"></param>
        private void SetChanged(bool v)
        {
            czyzmiany = v;
            // OK is usable only while there are unsaved changes.
            buttonOk.IsEnabled = v;
        }

        /// <summary>
        /// Anulowanie zmian i zamkniecie okna kontakt.
        /// </summary>
        private void AnulujButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the flag and the pending bindings lets Window_Closing close without
            // prompting and without writing anything back.
            SetChanged(false);

            if (zmienioneBindowania.Any())
                zmienioneBindowania.Clear();

            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Goes through Close, so the unsaved-changes prompt in Window_Closing still applies.
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void SingleControlValidation(object sender, System.Windows.RoutedEventArgs e)
        {
            //Walidacja wartosci wpisanej w jedna kontrolke

            TextBox tb = sender as TextBox;

            if (tb == null)
                return;

            BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);

            if (be == null)
                return;

            // Validates one field by its binding path and raw text. It only reports errors and
            // blocks neither the value nor leaving the field.
            List<string> bledywalidacji = SessionHelper.Validate<Kontakt>(
                    new ValidationParameter(be.ParentBinding.Path.Path, tb.Text)
            );

            if (bledywalidacji != null && bledywalidacji.Any())
                Error.Show(BazaKontrahentowProject.Teksty.Bledy.Wspolne.ValidationErrorMessage(BazaKontrahentowProject.Teksty.Bledy.Kontakt.NaprawBledy, bledywalidacji), this);
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UIElement focusedControl = e.OriginalSource as UIElement;

                // ComboBoxItem is excluded so that Enter still reaches drop-down items.
                if (focusedControl != null && !(focusedControl is ComboBoxItem))
                {
                    // Marked handled so the Enter key goes no further than moving focus.
                    e.Handled = true;

                    // Shift+Enter moves focus backward and plain Enter moves it forward, like Tab
                    // and Shift+Tab.
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        focusedControl.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                        return;
                    }

                    focusedControl.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
        #endregion Events
    }
}

/*
 * Handles the events of the OknoKontrahent window: it filters typed input, pushes edited
 * IntegerUpDown values to their bindings, and drives a contacts grid and a relations grid. Each
 * grid's Edit and Choose buttons and context-menu items need exactly one selected row, Delete
 * needs at least one, and the Choose items are shown only in the matching _tryl mode. In a
 * choosing mode the single selected row is stored in WybranaRelacja or WybranyKontakt, and the
 * dialog closes with true. Relations are added or edited through a modal OknoKontrahentRelacja,
 * and deleted by flagging them so that the ShowItems filter hides them.
 */
namespace BraneTor.Okna.Kontrahenci
{
    using BazaKontrahentowProject;
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Entities.Helpers;
    using BazaKontrahentowProject.Enums;
    using BazaKontrahentowProject.Interfaces;
    using BazaKontrahentowProject.Teksty;
    using BraneTor.Enums;
    using Nordazo.AktywacjaAplikacji;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using WPFMessages;
    using WPFMessages.Entities;
    using WPFMessages.Enums;

    /// <summary>
    /// Logika interakcji dla klasy OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs for every key press, and on key release only for Delete or Backspace. It pushes the
        /// bound Value back to its source at once and then enables Save. If the sender is not an
        /// IntegerUpDown, or Value has no binding, nothing is pushed and Save is left as it was.
        /// </summary>
        private void IntegerUpDown_KeyDown(Object sender, KeyEventArgs e)
        {
            if ((e.IsUp && (e.Key == Key.Delete || e.Key == Key.Back)) || e.IsDown)
            {
                var upDowncButton = sender as BraneTor.Kontrolki.IntegerUpDown;

                if (upDowncButton == null)
                    return;

                var bindingExpression =
                    BindingOperations.GetBindingExpression(upDowncButton,
                        BraneTor.Kontrolki.IntegerUpDown.ValueProperty);

                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                    ZmienWartoscKontrolek(true);
                }
            }
        }

        /// <summary>
        /// Any typed text that the CzyTekstDozwolony pattern does not match is marked handled, so
        /// the control never receives that character.
        /// </summary>
        private void IntegerUpDown_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            do
            {
                if (CzyTekstDozwolony(e.Text))
                    break;
                e.Handled = true;
            }
            while (false);
        }

        private void OnEdytujRelacjeHandler(object sender, RoutedEventArgs e)
        {
            // The loop runs at most once, since every path breaks. The edit happens only for a
            // single selected KontrahentRelacjaExtended row.
            while (relacjeGrid.SelectedItems.Count == 1)
            {
                if (!(relacjeGrid.SelectedItem is KontrahentRelacjaExtended kontrahentRelacja))
                    break;

                EdytujRelacje(kontrahentRelacja.RelacjaPodstawowa);
                break;
            }
        }

        private void OnUsunRelacjeHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cast throws InvalidCastException if any selected row is another type; the catch
                // below reports that as a deletion error.
                var items = relacjeGrid.SelectedItems.Cast<KontrahentRelacjaExtended>().ToList();

                if (items == null)
                    return;

                if (!(items.Count > 0))
                    return;

                // The selected count is passed into the question text, so selecting 3 rows asks
                // about 3 relations.
                if (Question.Show(BraneTor.Teksty.Pytania.KontrahentRelacja.CzyUsunac(items.Count), this).ResponseEnum != ResponseEnum.Yes)
                    return;

                // The stale check comes after the confirmation, so the user may confirm and then
                // be told nothing was deleted.
                if (Kontrahent.IsInStaleState)
                {
                    Information.Show(BazaKontrahentowProject.Teksty.Informacje.Kontrahent.SubjectDataIsInStaleStateRelations, this);
                    return;
                }

                // Rows stay in the collection; only IsDeleted on each RelacjaPodstawowa is set.
                foreach (var item in items)
                {
                    item.RelacjaPodstawowa.IsDeleted = true;
                }

                // Assigning Filter makes the view run ShowItems again, which hides the flagged
                // rows.
                relacjeGrid.Items.Filter = ShowItems;
            }
            catch (Exception ex)
            {
                Error.Show(BazaKontrahentowProject.Teksty.Bledy.KontrahentRelacja.UsuwanieDanych, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
            finally
            {
                // Runs after early returns and errors too. The label counts the filtered view, so
                // 5 rows with 2 hidden show 3.
                OdswiezLiczbeRelacji();
            }
        }

        /// <summary>
        /// Runs once the content is first rendered. The status change here is followed by
        /// ZmienWartoscKontrolek(false), so this automatic change does not count as a user edit.
        /// Then the grid controls are set, a notice appears in a choosing mode when there is
        /// nothing to choose, Zapisz runs if _sprawdzanieMozliwe is set, and the change history is
        /// loaded last.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (Kontrahent.StatusPrawny == StatusPrawny.OSOBA_FIZYCZNA)
            {
                Kontrahent.StatusPrawny = StatusPrawny.PODMIOT_NIEBEDACY_OSOBA_FIZYCZNA;
                ZmienWartoscKontrolek(false);
            }

            UstawKontrolkiKontaktow();
            UstawKontrolkiRelacji();

            if (_tryl == TrybOknoKontrahent.WYBIERANIE_RELACJI)
            {
                // Both relation lists are checked, because the contractor can be on either side of
                // a relation; null counts as empty.
                var czyRelacje1 = Kontrahent.KontrahentRelacjaKontrahent1 != null && Kontrahent.KontrahentRelacjaKontrahent1.Any();
                var czyRelacje2 = Kontrahent.KontrahentRelacjaKontrahent2 != null && Kontrahent.KontrahentRelacjaKontrahent2.Any();

                if (!czyRelacje1 && !czyRelacje2)
                    Information.Show(BraneTor.Teksty.Informacje.Kontrahent.KontrahentNiePosiadaRelacjiDoImportu, this);
            }
            else if (_tryl == TrybOknoKontrahent.WYBIERANIE_KONTAKTU)
            {
                if (Kontrahent.Kontakty == null || !Kontrahent.Kontakty.Any())
                    Information.Show(BraneTor.Teksty.Informacje.Kontrahent.KontrahentNiePosiadaKontaktowDoImportu, this);
            }

            if (_sprawdzanieMozliwe)
                Zapisz();

            ZaladujHistorieZmian();
        }

        /// <summary>
        /// Called at render time and on each contacts selection change. Visibility depends only on
        /// _tryl, while the enabled state depends on the selection count.
        /// </summary>
        private void UstawKontrolkiKontaktow()
        {
            buttonKontaktWybierz.Visibility =
                _tryl == TrybOknoKontrahent.WYBIERANIE_KONTAKTU ?
                    System.Windows.Visibility.Visible :
                    System.Windows.Visibility.Collapsed;

            contextMenuKontaktWybierz.Visibility =
                _tryl == TrybOknoKontrahent.WYBIERANIE_KONTAKTU ?
                    System.Windows.Visibility.Visible :
                    System.Windows.Visibility.Collapsed;

            int _selectedItemCount = kontaktyGrid.SelectedItems.Count;

            buttonKontaktEdycja.IsEnabled = _selectedItemCount == 1;
            contextMenuKontaktEdycja.IsEnabled = _selectedItemCount == 1;
            buttonKontaktUsun.IsEnabled = _selectedItemCount > 0;
            contextMenuKontaktUsun.IsEnabled = _selectedItemCount > 0;
            buttonKontaktWybierz.IsEnabled = _selectedItemCount == 1;
            contextMenuKontaktWybierz.IsEnabled = _selectedItemCount == 1;
        }

        private void OnKontaktyGridSelectionChangedHandler(object sender, SelectionChangedEventArgs e)
        {
            UstawKontrolkiKontaktow();
        }

        /// <summary>
        /// Keeps _trybEdycji and the Save button in step.
        /// </summary>
        private void ZmienWartoscKontrolek(Boolean czyZmiana)
        {
            _trybEdycji = czyZmiana;
            buttonZapisz.IsEnabled = czyZmiana;
        }

        /// <summary>
        /// A left-button double click on a relation row chooses that row in WYBIERANIE_RELACJI mode
        /// and opens the editor otherwise. The loop is a single pass that is left through break.
        /// </summary>
        private void OnRelacjeGridMouseDoubleClickHandler(object sender, MouseButtonEventArgs e)
        {
            while (e.LeftButton == MouseButtonState.Pressed)
            {
                if (relacjeGrid.SelectedItem == null)
                {
                    break;
                }

                var selectedItem = relacjeGrid.SelectedItem as KontrahentRelacjaExtended;

                if (selectedItem != null)
                {
                    if (_tryl == TrybOknoKontrahent.WYBIERANIE_RELACJI)
                    {
                        WybierzRelacje();
                        break;
                    }

                    EdytujRelacje(selectedItem.RelacjaPodstawowa);
                }
                break;
            }

            return;
        }

        /// <summary>
        /// The relations view leaves out the relations flagged as deleted.
        /// </summary>
        private bool ShowItems(object item)
        {
            // Throws if the grid holds an item that is not a KontrahentRelacjaExtended.
            return !((KontrahentRelacjaExtended)item).IsDeleted;
        }

        private void OnOdswiezLiczbeRelacjiHandler(object sender, RoutedEventArgs e)
        {
            OdswiezLiczbeRelacji();
        }

        /// <summary>
        /// Items.Count reflects the filtered view, not the size of the source collection.
        /// </summary>
        private void OdswiezLiczbeRelacji()
        {
            StatusLiczbaRelacji.Content = relacjeGrid.Items.Count.ToString();
        }

        private void OnRelacjeGridSelectionChangedHandler(Object sender, SelectionChangedEventArgs e)
        {
            UstawKontrolkiRelacji();
        }

        private void UstawKontrolkiRelacji()
        {
            buttonRelacjaWybierz.Visibility =
                _tryl == TrybOknoKontrahent.WYBIERANIE_RELACJI ?
                    System.Windows.Visibility.Visible :
                    System.Windows.Visibility.Collapsed;

            contextMenuRelacjaWybierz.Visibility =
                _tryl == TrybOknoKontrahent.WYBIERANIE_RELACJI ?
                    System.Windows.Visibility.Visible :
                    System.Windows.Visibility.Collapsed;

            int _selectedItemCount = relacjeGrid.SelectedItems.Count;

            buttonRelacjaEdycja.IsEnabled = _selectedItemCount == 1;
            contextMenuRelacjaEdycja.IsEnabled = _selectedItemCount == 1;
            buttonRelacjaWybierz.IsEnabled = _selectedItemCount == 1;
            contextMenuRelacjaWybierz.IsEnabled = _selectedItemCount == 1;
            buttonRelacjaUsun.IsEnabled = _selectedItemCount > 0;
            contextMenuRelacjaUsun.IsEnabled = _selectedItemCount > 0;
        }

        /// <summary>
        /// A null argument opens the dialog to create a relation for Kontrahent; a non-null one
        /// opens it on that relation. IsChanged records which case applies. Results are applied
        /// only when the dialog returns true with a non-null KontrahentRelacja.
        /// </summary>
        private void EdytujRelacje(KontrahentRelacja kontrahentRelacja)
        {
            bool IsChanged;
            OknoKontrahentRelacja okno;

            if (Kontrahent.IsInStaleState)
            {
                WPFMessages.Information.Show(BazaKontrahentowProject.Teksty.Informacje.Kontrahent.SubjectDataIsInStaleStateRelations, this);
                return;
            }

            if (kontrahentRelacja == null)
            {
                okno = new OknoKontrahentRelacja(Kontrahent, _glowneOkno);
                IsChanged = false;
            }
            else
            {
                okno = new OknoKontrahentRelacja(kontrahentRelacja, Kontrahent, _glowneOkno);
                IsChanged = true;
            }

            // Setting Owner keeps the modal dialog tied to this window.
            okno.Owner = this;

            var showDialog = okno.ShowDialog();

            // A cancelled or closed dialog yields false or null, and in both cases nothing is
            // changed.
            if (!showDialog.HasValue || showDialog != true)
                return;

            if (okno.KontrahentRelacja == null)
                return;

            if (!IsChanged)
            {
                // New relations always go into KontrahentRelacjaKontrahent1.
                Kontrahent.KontrahentRelacjaKontrahent1.Add(okno.KontrahentRelacja);
            }
            else
            {
                // Edits are copied field by field onto the existing object rather than replacing
                // it, so the object already held in the collection keeps its identity.
                kontrahentRelacja.Kontrahent1 = okno.KontrahentRelacja.Kontrahent1;
                kontrahentRelacja.Kontrahent2 = okno.KontrahentRelacja.Kontrahent2;
                kontrahentRelacja.Relacja = okno.KontrahentRelacja.Relacja;
            }

            // The ItemsSource is reassigned so the grid rebuilds from KolekcjaRelacjiExtended
            // after the add or edit.
            relacjeGrid.ItemsSource = Kontrahent.KolekcjaRelacjiExtended;

            OdswiezLiczbeRelacji();
        }

        private void OnWybierzRelacjeHandler(object sender, RoutedEventArgs e)
        {
            WybierzRelacje();
        }

        /// <summary>
        /// Runs as a single pass. It does nothing unless exactly one KontrahentRelacjaExtended row
        /// is selected.
        /// </summary>
        private void WybierzRelacje()
        {
            while (true)
            {
                if (relacjeGrid.SelectedItems.Count != 1)
                    break;

                var kontrahentRelacja = relacjeGrid.SelectedItem as KontrahentRelacjaExtended;
                if (kontrahentRelacja == null)
                    break;

                WybranaRelacja = kontrahentRelacja;

                // Setting DialogResult closes the window; WPF allows this only when the window was
                // opened with ShowDialog.
                DialogResult = new System.Nullable<bool>(true);

                break;
            }
        }

        private void OnDodajRelacjeHandler(object sender, RoutedEventArgs e)
        {
            while (true)
            {
                EdytujRelacje(null);
                break;
            }
        }

        private void WalidujTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            do
            {
                WalidujTextBox(sender as TextBox);
            }
            while (false);
        }

        private void OnWybierzKontaktHandler(object sender, RoutedEventArgs e)
        {
            WybierzKontakt();
        }

        private void B_Anuluj_Click(object sender, RoutedEventArgs e)
        {
            // False tells the caller the window was cancelled, and no chosen contact or relation
            // is reported.
            DialogResult = new System.Nullable<bool>(false);
        }

        /// <summary>
        /// Mirrors WybierzRelacje for contacts: exactly one selected Kontakt is stored before the
        /// dialog closes with true.
        /// </summary>
        private void WybierzKontakt()
        {
            if (kontaktyGrid.SelectedItems.Count == 1)
            {
                if (kontaktyGrid.SelectedItem is Kontakt)
                {
                    WybranyKontakt = kontaktyGrid.SelectedItem as Kontakt;

                    DialogResult = new System.Nullable<bool>(true);
                }
            }
        }

        /// <summary>
        /// Builds a new Regex on every call from the pattern returned for key 55344. IsMatch
        /// succeeds if the pattern matches anywhere in the text, unless the pattern itself is
        /// anchored.
        /// </summary>
        private bool CzyTekstDozwolony(string text)
        {
            Regex regex = new Regex(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(55344));
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Pattern for key 55364, used only by the PESEL text box.
        /// </summary>
        private bool CzyTekstPoprawny(string text)
        {
            Regex regex = new Regex((string)Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(55364));
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Text that CzyTekstPoprawny matches falls through to the return and is let through; any
        /// other text reaches e.Handled and is blocked.
        /// </summary>
        private void textBoxPesel_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            while (true)
            {
                if (!CzyTekstPoprawny(e.Text))
                    break;

                return;
            }

            e.Handled = true;
        }
    }
}

/*
 * Handles the contacts tab and the closing of the counterparty window: contacts in kontaktyGrid
 * are added or edited through a modal OknoKontakt dialog, marked deleted and hidden by a grid
 * filter, and counted into the status label after each change. PrzepiszWartosciSlownikow copies
 * the dictionary selections held on Kontrahent into its plain text and enum fields, comparing each
 * against the value saved earlier. Window_Closing asks whether to save when _trybEdycji is set,
 * then detaches the property-change handler and rolls back the NHibernate transaction.
 * ZaladujHistorieZmian refills HistoriaKontaktowKolekcja from the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ExceptionExtensionProject;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Entities;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using BazaKontrahentowProject.Teksty;
using BraneTor.Enums;
using Informacje = BazaKontrahentowProject.Teksty.Informacje;
using Bledy = BazaKontrahentowProject.Teksty.Bledy;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// przepisanie wartości wybranych w słownikach do danych kontrahenta
        /// </summary>
        private void PrzepiszWartosciSlownikow()
        {
            // Each block below follows one rule: a cleared selection empties the field only if a
            // value had been saved, and a selection is copied only if it differs from the saved
            // value, so an untouched dictionary leaves the field as it was.
            if (Kontrahent.UrzadSkarbowySlownik == null)
            {
                if (!string.IsNullOrEmpty(UrzadSkarbowySlownikZapisanaWartosc))
                {
                    Kontrahent.UrzadSkarbowy = string.Empty;
                }
            }
            else if (UrzadSkarbowySlownikZapisanaWartosc != Kontrahent.UrzadSkarbowySlownik.Value)
            {
                Kontrahent.UrzadSkarbowy = Kontrahent.UrzadSkarbowySlownik.Value;
            }

            if (Kontrahent.GminaSlownik == null)
            {
                if (!string.IsNullOrEmpty(GminaSlownikZapisanaWartosc))
                {
                    Kontrahent.Gmina = string.Empty;
                }
            }
            else if (GminaSlownikZapisanaWartosc != Kontrahent.GminaSlownik.Value)
            {
                Kontrahent.Gmina = Kontrahent.GminaSlownik.Value;
            }

            if (Kontrahent.GminaKorespondencjaSlownik == null)
            {
                if (!string.IsNullOrEmpty(GminaKorespondencjaSlownikZapisanaWartosc))
                {
                    Kontrahent.GminaKorespondencja = string.Empty;
                }
            }
            else if (GminaKorespondencjaSlownikZapisanaWartosc != Kontrahent.GminaKorespondencjaSlownik.Value)
            {
                Kontrahent.GminaKorespondencja = Kontrahent.GminaKorespondencjaSlownik.Value;
            }

            // Countries are resolved from the dictionary Key, not its Value; a key that is not a
            // member name of Kraje fails the IsDefined check and leaves the field unchanged
            // instead of letting Enum.Parse throw.
            if (Kontrahent.KrajSlownik == null)
            {
                if (!string.IsNullOrEmpty(KrajSlownikZapisanaWartosc))
                {
                    Kontrahent.Kraj = default(Kraje);
                }
            }
            else if (KrajSlownikZapisanaWartosc != Kontrahent.KrajSlownik.Value
                && Enum.IsDefined(typeof(Kraje), Kontrahent.KrajSlownik.Key))
            {
                Kontrahent.Kraj = (Kraje)Enum.Parse(typeof(Kraje), Kontrahent.KrajSlownik.Key);
            }

            if (Kontrahent.KrajKorespondencjaSlownik == null)
            {
                if (!string.IsNullOrEmpty(KrajKorespondencjaSlownikZapisanaWartosc))
                {
                    Kontrahent.KrajKorespondencja = default(Kraje);
                }
            }
            else if (KrajKorespondencjaSlownikZapisanaWartosc != Kontrahent.KrajKorespondencjaSlownik.Value
                && Enum.IsDefined(typeof(Kraje), Kontrahent.KrajKorespondencjaSlownik.Key))
            {
                Kontrahent.KrajKorespondencja = (Kraje)Enum.Parse(typeof(Kraje), Kontrahent.KrajKorespondencjaSlownik.Key);
            }

            // Voivodeships are matched by Value with hyphens turned into underscores, since enum
            // member names cannot contain '-': a value "a-b" is looked up as member a_b, and if no
            // such member exists the field keeps its old value.
            if (Kontrahent.WojewodztwoSlownik == null)
            {
                if (!string.IsNullOrEmpty(WojewodztwoSlownikZapisanaWartosc))
                {
                    Kontrahent.Wojewodztwo = default(Wojewodztwa);
                }
            }
            else if (WojewodztwoSlownikZapisanaWartosc != Kontrahent.WojewodztwoSlownik.Value
                && Enum.IsDefined(typeof(Wojewodztwa), Kontrahent.WojewodztwoSlownik.Value.Replace('-', '_')))
            {
                Kontrahent.Wojewodztwo = (Wojewodztwa)Enum.Parse(typeof(Wojewodztwa), Kontrahent.WojewodztwoSlownik.Value.Replace('-', '_'));
            }

            if (Kontrahent.WojewodztwoKorespondencjaSlownik == null)
            {
                if (!string.IsNullOrEmpty(WojewodztwoKorespondencjaSlownikZapisanaWartosc))
                {
                    Kontrahent.WojewodztwoKorespondencja = default(Wojewodztwa);
                }
            }
            else if (WojewodztwoKorespondencjaSlownikZapisanaWartosc != Kontrahent.WojewodztwoKorespondencjaSlownik.Value
                && Enum.IsDefined(typeof(Wojewodztwa), Kontrahent.WojewodztwoKorespondencjaSlownik.Value.Replace('-', '_')))
            {
                Kontrahent.WojewodztwoKorespondencja = (Wojewodztwa)Enum.Parse(typeof(Wojewodztwa), Kontrahent.WojewodztwoKorespondencjaSlownik.Value.Replace('-', '_'));
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // wynikOkna starts from any DialogResult already set, so a window given a true result
            // earlier still reports true.
            bool zamknijOkno = false;
            bool wynikOkna = DialogResult.HasValue && DialogResult.Value;
            if (_trybEdycji)
            {
                // Only in edit mode is the user asked; answering Yes with a failed Zapisz cancels
                // closing so the data can be corrected, while any other answer closes without
                // saving.
                Response response = Question.Show(BraneTor.Teksty.Pytania.Kontrahent.CzyZapisacZmiany, this);
                if (response.ResponseEnum == ResponseEnum.Yes)
                {
                    if (Zapisz())
                    {
                        zamknijOkno = true;
                        wynikOkna = true;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    zamknijOkno = true;
                }
            }
            else
            {
                zamknijOkno = true;
            }

            if (zamknijOkno)
            {
                _zmianaWToku = true;
                if (Kontrahent != null)
                {
                    // The handler is detached before the rollback so the window stops reacting to
                    // changes on Kontrahent once it is closing.
                    Kontrahent.PropertyChanged -= Kontrahent_PropertyChanged;
                }
                // The rollback runs on every closing path, so anything still uncommitted in the
                // current transaction is discarded.
                NHibernateSessionManager.Instance.RollbackTransaction();
                // The caller receives true only when the window was saved here or had already been
                // given a true result.
                DialogResult = wynikOkna;
            }
        }

        private void OnKontaktyGridMouseDoubleClickHandler(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double click on a row that holds a Kontakt does anything.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (kontaktyGrid.SelectedItem == null)
            {
                return;
            }
            Kontakt kontakt = kontaktyGrid.SelectedItem as Kontakt;
            if (kontakt == null)
            {
                return;
            }
            // In _tryl mode a double click runs DodajFakture instead of opening the contact
            // editor.
            if (_tryl == TrybOknoKontrahent.WYBIERANIE_KONTAKTU)
            {
                // In contact-selection mode the double click picks the highlighted contact through
                // WybierzKontakt; in every other mode it opens that contact for editing.
                WybierzKontakt();
            }
            else
            {
                EdytujKontakt(kontakt);
            }
        }

        private void OnDodajKontaktHandler(object sender, RoutedEventArgs e)
        {
            EdytujKontakt(null);
        }

        private void OnEdytujKontaktHandler(object sender, RoutedEventArgs e)
        {
            // Editing needs exactly one selected row; with none or several the button does
            // nothing.
            if (kontaktyGrid.SelectedItems.Count == 1)
            {
                Kontakt kontakt = kontaktyGrid.SelectedItem as Kontakt;
                if (kontakt != null)
                {
                    EdytujKontakt(kontakt);
                }
            }
        }

        private void OnUsunKontaktHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cast throws if any selected row is not a Kontakt, which ends in the general
                // catch below.
                List<Kontakt> kontakty = kontaktyGrid.SelectedItems.Cast<Kontakt>().ToList<Kontakt>();
                if (kontakty != null && kontakty.Count > 0)
                {
                    if (Question.Show(BraneTor.Teksty.Pytania.Kontakt.CzyUsunac(kontakty.Count), this).ResponseEnum == ResponseEnum.Yes)
                    {
                        // With stale counterparty data nothing is marked deleted; the user is only
                        // told why.
                        if (Kontrahent.IsInStaleState)
                        {
                            Information.Show(Informacje.Kontrahent.SubjectDataIsInStaleStateContacts, this);
                        }
                        else
                        {
                            foreach (Kontakt kontakt in kontakty)
                            {
                                // Deletion is only a flag: the contacts stay in
                                // Kontrahent.Kontakty and in the grid, and the filter hides every
                                // flagged row, so the count refreshed in finally leaves out the
                                // hidden rows.
                                kontakt.IsDeleted = true;
                            }
                            kontaktyGrid.Items.Filter = (Object kon) => !((Kontakt)kon).IsDeleted;
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                Error.Show(Bledy.Kontakt.UsuwanieDanych, ex.ErrorInfo(), this);
            }
            catch (Exception ex)
            {
                Error.Show(Bledy.Kontakt.UsuwanieDanych, ex.ErrorInfo(), this);
            }
            finally
            {
                // The count is refreshed on every path, including a declined question or an error.
                OdswiezLiczbeKontaktow();
            }
        }

        private void EdytujKontakt(Kontakt kontakt)
        {
            if (Kontrahent.IsInStaleState)
            {
                Information.Show(Informacje.Kontrahent.SubjectDataIsInStaleStateContacts, this);
                return;
            }

            OknoKontakt oknoKontakt;
            bool set_kontakt;
            // A null contact means adding: the dialog is built around the counterparty and the new
            // contact is attached only if the dialog returns true; otherwise the existing contact
            // is edited in its dialog.
            if (kontakt == null)
            {
                oknoKontakt = new OknoKontakt(Kontrahent);
                set_kontakt = true;
            }
            else
            {
                oknoKontakt = new OknoKontakt(kontakt);
                set_kontakt = false;
            }

            oknoKontakt.Owner = this;

            bool? result = oknoKontakt.ShowDialog();

            if (result == true)
            {
                if (set_kontakt)
                {
                    // A new contact is linked both ways, to Kontrahent and into its Kontakty, and
                    // added to the grid only once; adding through Items directly works only while
                    // the grid has no ItemsSource.
                    oknoKontakt.Kontakt.Kontrahent = Kontrahent;
                    Kontrahent.Kontakty.Add(oknoKontakt.Kontakt);
                    if (!kontaktyGrid.Items.Contains(oknoKontakt.Kontakt))
                    {
                        kontaktyGrid.SelectedItem = null;
                        kontaktyGrid.Items.Add(oknoKontakt.Kontakt);
                    }
                }
                // For an edited contact only the count is refreshed; the grid row is the same
                // object the dialog worked on.
                OdswiezLiczbeKontaktow();
            }
        }

        private void OnOdswiezLiczbeKontaktowHandler(object sender, RoutedEventArgs e)
        {
            OdswiezLiczbeKontaktow();
        }

        private void OdswiezLiczbeKontaktow()
        {
            StatusLiczbaKontaktów.Content = kontaktyGrid.Items.Count.ToString();
        }

        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Close raises Window_Closing, so Escape still goes through the save question in
                // edit mode.
                Close();
                return;
            }
        }

        /// <summary>
        /// wczytanie historii kontaktów kontrahenta
        /// </summary>
        private void ZaladujHistorieZmian()
        {
            NHibernate.ISession session = null;
            try
            {
                session = NHibernateSessionManager.Instance.GetSession();
                // The query runs before the collection is cleared, so a failing query leaves the
                // previous history displayed.
                var kontaktHistoriaLista = KontaktHistoria.ListaByKontrahent(Kontrahent.Id, session);

                HistoriaKontaktowKolekcja.Clear();
                if (kontaktHistoriaLista.Any())
                {
                    foreach (KontaktHistoria ka in kontaktHistoriaLista)
                        HistoriaKontaktowKolekcja.Add(ka);
                }
            }
            finally
            {
                // The session is disposed in finally whether or not loading succeeded.
                if (session != null)
                    session.Dispose();
            }
        }
    }
}

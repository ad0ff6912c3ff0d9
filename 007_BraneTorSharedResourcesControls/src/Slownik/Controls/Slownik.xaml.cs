/*
 * A WPF dictionary picker that shows DictionaryCollection in dataGridLista, with a search box that
 * filters rows by Kod, Wartosc or WartoscUzytkownika. A value is chosen by double-clicking a row
 * element, by the OK button or by Enter. All three paths end in NotifyAboutNeedToMoveToTheControl,
 * which raises SetControlDictionaryEvent with IdKontrolka, the Kod and a display value. Up and
 * Down move the grid selection one row at a time, and Escape and the close button only collapse
 * the control. The owner can preselect a row through SetItem or scroll to the top by passing null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ClassExtensionProject;
using BraneTorSharedResources.Controls.Slownik.Entities;
using BraneTorSharedResources.Controls.Slownik.Enums;
using BraneTorSharedResources.Controls.Slownik.Events;

namespace BraneTorSharedResources.Controls.Slownik.Controls
{
    /// <summary>
    /// Interaction logic for Slownik.xaml
    /// </summary>
    public partial class Slownik : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// When true, NotifyAboutNeedToMoveToTheControl sends a non-empty WartoscUzytkownika in
        /// place of Wartosc.
        /// </summary>
        public bool LicencjaKomercyjna { get; set; }

        #region KONSTRUKTOR

        public Slownik()
        {
            // The collection and DataContext are set before InitializeComponent, so the XAML
            // bindings resolve against this instance and a non-null collection.
            this.DictionaryCollection = new ObservableCollection<DictionaryValue>();
            this.DataContext = this;
            this.InitializeComponent();
        }
        #endregion

        #region Zdarzenia

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<SetControlDictionaryEventArgs> SetControlDictionaryEvent;

        #endregion

        #region WŁAŚCIWOŚCI

        private string searchedText;

        /// <summary>
        /// Wyszukiwany tekst w komórkach tabeli.
        /// </summary>
        public string SearchedText
        {
            get
            {
                return searchedText;
            }
            set
            {
                // Only SearchedText skips notification for an unchanged value; HeaderName,
                // SelectedItem and DictionaryCollection notify on every set.
                if (searchedText != value)
                {
                    searchedText = value;
                    NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.SearchedText));
                }
            }
        }

        /// <summary>
        /// Id kontrolki, w której Slownik jest wykorzystywany.
        /// </summary>
        public string IdKontrolka { get; set; }

        private string headerName;

        /// <summary>
        /// Nazwa nagłówka kontrolki "Opis wartości"
        /// </summary>
        public string HeaderName
        {
            get
            {
                return headerName;
            }
            set
            {
                headerName = value;
                NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.HeaderName));
            }
        }

        private DictionaryValue selectedItem;

        /// <summary>
        /// Zaznaczony element.
        /// </summary>
        public DictionaryValue SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // Only updates the field and notifies bindings; the grid's own selection is moved
                // by ScrollToSelectedItem.
                selectedItem = value;
                NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.SelectedItem));
            }
        }

        private ObservableCollection<DictionaryValue> dictionaryCollection;

        /// <summary>
        /// Kolekcja do wyświetlenia.
        /// </summary>
        public ObservableCollection<DictionaryValue> DictionaryCollection
        {
            get
            {
                return dictionaryCollection;
            }
            set
            {
                dictionaryCollection = value;
                NotifyPropertyChanged(this, MembersOf<Slownik>.GetName(x => x.DictionaryCollection));
            }
        }

        private void Dictionary_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays another object's change notification through this control's PropertyChanged,
            // keeping the original sender and property name.
            this.NotifyPropertyChanged(sender, e.PropertyName);
        }

        #endregion

        #region PUBLICZNE METODY

        public void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterItems();
        }

        private void FilterItems()
        {
            // The filter goes on the grid's Items view, so it changes only which rows are shown
            // and leaves DictionaryCollection untouched.
            ICollectionView databaseMainView = this.dataGridLista.Items;
            databaseMainView.Filter += new Predicate<object>((a) =>
            {
                DictionaryValue wiersz = a as DictionaryValue;
                if (wiersz != null)
                {
                    // A row with a null Wartosc is shown only while the trimmed search text is
                    // empty; rows that are not DictionaryValue are always hidden.
                    if (wiersz.Wartosc == null)
                    {
                        if (((this.textBoxSearch.Text.Trim()) == (string.Empty)))
                        {
                            return true;
                        }
                        return false;
                    }
                    // The search text is read from textBoxSearch each time a row is tested, and
                    // the match is a case-insensitive substring test. Example: "ab" matches a Kod
                    // of "XAB1" or a Wartosc of "Abc". WartoscUzytkownika is tested only when it
                    // is not null.
                    string temp = this.textBoxSearch.Text.ToLower();
                    if ((wiersz.Kod.ToString().ToLower().Contains(temp))
                        || (wiersz.Wartosc.ToString().ToLower().Contains(temp))
                        || (wiersz.WartoscUzytkownika != null && wiersz.WartoscUzytkownika.ToString().ToLower().Contains(temp)))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            });
        }

        /// <summary>
        /// Ustawienie w datagridzie elementu znajdującego się w kolekcji do wyświetlenia.
        /// </summary>
        /// <param name="item"></param>
        public void SetItem(DictionaryValue item)
        {
            // Passing null scrolls to the first row and leaves SelectedItem as it was.
            if (item == null)
            {
                ScrollToTop();
                return;
            }

            // The item is looked up in the grid's Items view, not in DictionaryCollection, and an
            // item that is not found is ignored without any change.
            bool contains = this.dataGridLista.Items.Contains(item);
            if (contains)
            {
                this.SelectedItem = item;
                ScrollToSelectedItem(item);
            }
        }

        private void ScrollToTop()
        {
            // Forces a layout pass first, so ScrollIntoView works on the current rows.
            this.dataGridLista.UpdateLayout();
            if (this.dataGridLista.Items.Count > 0)
            {
                this.dataGridLista.ScrollIntoView(this.dataGridLista.Items[0]);
            }
        }

        private void ScrollToSelectedItem(DictionaryValue item)
        {
            // This sets the grid's own selection, not the SelectedItem property; SetItem sets
            // both.
            this.dataGridLista.SelectedItem = item;
            this.dataGridLista.UpdateLayout();
            this.dataGridLista.ScrollIntoView(item);
        }

        #endregion

        #region PRIVATE EVENTS

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        private void NotifyAboutNeedToMoveToTheControl(DictionaryValue dictionaryValue)
        {
            // The handler is copied to a local first, so it cannot become null between the check
            // and the call.
            EventHandler<SetControlDictionaryEventArgs> handler = this.SetControlDictionaryEvent;
            if (handler != null)
            {
                if (dictionaryValue != null)
                {
                    string value;

                    // Example: with LicencjaKomercyjna set, Wartosc "A" and WartoscUzytkownika
                    // "B", the value sent is "B". An empty WartoscUzytkownika, or the flag off,
                    // sends "A".
                    if (this.LicencjaKomercyjna && !string.IsNullOrEmpty(dictionaryValue.WartoscUzytkownika))
                    {
                        value = dictionaryValue.WartoscUzytkownika;
                    }
                    else
                    {
                        value = dictionaryValue.Wartosc;
                    }
                    handler(this, new SetControlDictionaryEventArgs(IdKontrolka, dictionaryValue.Kod, value));
                }
            }
        }

        /// <summary>
        /// Obsługa podwójnego kliknięcia na kontrolkę "Slownik"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_MouseLeftClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double click counts, and the row's value comes from the sender's
            // Tag, so elements without a DictionaryValue Tag are ignored.
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
            {
                FrameworkElement frameworkElement = sender as FrameworkElement;
                if (frameworkElement != null)
                {
                    if (frameworkElement.Tag != null)
                    {
                        DictionaryValue value = frameworkElement.Tag as DictionaryValue;
                        if (value != null)
                        {
                            this.NotifyAboutNeedToMoveToTheControl(value);
                        }
                    }
                }
            }
        }

        private void NotifyPropertyChanged(object source, string nazwaWlasciwosci)
        {
            PropertyChanged?.Invoke(source, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DictionaryValueSelect();
        }

        private void DictionaryValueSelect()
        {
            // Nothing is sent without a grid selection, and a selection that is not a
            // DictionaryValue becomes null and is dropped by NotifyAboutNeedToMoveToTheControl.
            if (this.dataGridLista.SelectedItem != null)
            {
                this.NotifyAboutNeedToMoveToTheControl(this.dataGridLista.SelectedItem as DictionaryValue);
            }
        }

        private void Move(KierunekPrzechodzenia kierunekPrzechodzenia)
        {
            // SelectedIndex is -1 with no selection, so Down selects row 0 and Up gives -2, which
            // is ignored. There is no wrap-around: with 5 rows, Down from index 4 gives 5, which
            // fails the range check and leaves the selection unchanged.
            int selectedIndex = this.dataGridLista.SelectedIndex;

            switch (kierunekPrzechodzenia)
            {
                case KierunekPrzechodzenia.UP:
                    {
                        selectedIndex--;
                        break;
                    }
                case KierunekPrzechodzenia.DOWN:
                    {
                        selectedIndex++;
                        break;
                    }
            }

            if (selectedIndex > -1 && selectedIndex < this.dataGridLista.Items.Count)
            {
                DictionaryValue val = this.dataGridLista.Items[selectedIndex] as DictionaryValue;
                ScrollToSelectedItem(val);
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Each handled key is marked Handled in the preview phase, so the search box and grid
            // never process Enter, Escape, Up or Down themselves.
            switch (e.Key)
            {
                case Key.Return:
                    DictionaryValueSelect();
                    e.Handled = true;
                    break;
                case Key.Escape:
                    this.Visibility = Visibility.Collapsed;
                    e.Handled = true;
                    break;
                case Key.Up:
                    Move(KierunekPrzechodzenia.UP);
                    e.Handled = true;
                    break;
                case Key.Down:
                    Move(KierunekPrzechodzenia.DOWN);
                    e.Handled = true;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Writes the column header directly and does not touch the bound HeaderName property, so
        /// neither one updates the other.
        /// </summary>
        public void SetHeader(string headerName)
        {
            this.columnNazwa.Header = headerName;
        }

        public void SetFocusOnSearchField()
        {
            // Focus result is ignored; callers get no signal if the search box cannot take focus.
            this.textBoxSearch.Focus();
        }
    }
}

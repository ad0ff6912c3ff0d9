/*
 * A WPF control that shows a list of checkable items and reports the whole list to its owner
 * through SetControlMultipleListEvent. It sets itself as its own DataContext, so the XAML binds
 * directly to ItemsCollection and ItemWidth. Checking an item, unchecking it, releasing the mouse
 * over the list and pressing the mouse on the grid all end in PassSelectedValuesToParentControl.
 * That method sends IdKontrolka together with a copied list of every item. In SELECT_ONE mode,
 * checking an item first clears every other item with a different Id.
 */
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Events;
using DrukProject.Enums;
using DrukProject.Kontrolki;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraneTorSharedResources.Controls.MultipleChoiceListBox.Controls
{
    /// <summary>
    /// Interaction logic for MultipleChoiceListBox.xaml
    /// </summary>
    public partial class MultipleChoiceListBox : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Fallback sizes that WindowSizeConfigure uses when the given height or width is zero or
        /// negative.
        /// </summary>
        private const int DefaultWindowHeight = 230;
        private const int DefaultWindowWidth = 500;

        public bool StayOpen { get; set; }

        private int itemWidth;
        public int ItemWidth
        {
            get { return this.itemWidth; }
            private set
            {
                // Notifies only on a real change, and the setter is private, so ItemWidth changes
                // only through WindowSizeConfigure.
                if (value != itemWidth)
                {
                    this.itemWidth = value;
                    this.NotifyPropertyChanged(this, "ItemWidth");
                }
            }
        }

        public MultipleChoiceListBox()
        {
            // The collection and DataContext are set before InitializeComponent, so bindings
            // created there find a non-null collection on this instance.
            this.ItemsCollection = new ObservableCollection<MyItemMultipleChoice>();
            this.DataContext = this;
            this.InitializeComponent();
        }

        public void WindowSizeConfigure(int height, int width)
        {
            this.Height = (height > 0) ? height : DefaultWindowHeight;
            this.Width = (width > 0) ? width : DefaultWindowWidth;

            // Example: WindowSizeConfigure(0, 400) gives Height 230, Width 400 and ItemWidth 330,
            // while a width of 0 gives Width 500 and ItemWidth 430.
            this.ItemWidth = (int)this.Width - 70;
        }

        public event EventHandler<SetControlMultipleListEventArgs> SetControlMultipleListEvent;

        public string IdKontrolka { get; set; }

        public MultipleChoicesListSelectionKind MultipleChoicesListSelectionKind { get; set; }

        private ObservableCollection<MyItemMultipleChoice> itemsCollection;
        public ObservableCollection<MyItemMultipleChoice> ItemsCollection
        {
            get
            {
                return this.itemsCollection;
            }
            set
            {
                this.itemsCollection = value;
                this.NotifyPropertyChanged(this, "ItemsCollection");
            }
        }

        #region Support Members

        private void NotifyPropertyChanged(object source, string nazwaWlasciwosci)
        {
            PropertyChanged?.Invoke(source, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void PassSelectedValuesToParentControl()
        {
            // ToList builds a new list that holds the same item objects, so subscribers receive
            // selected and unselected items alike and can read each IsSelected.
            this.SetControlMultipleListEvent?.Invoke(this, new SetControlMultipleListEventArgs(
                this.IdKontrolka,
                this.ItemsCollection.ToList())
                );
        }

        private void SelectedItem_Checked(object sender, RoutedEventArgs e)
        {
            // Clearing runs before the notification, so in SELECT_ONE mode the owner already sees
            // at most the one newly checked item.
            this.DeselectOtherItems(e);
            this.PassSelectedValuesToParentControl();
        }

        private void DeselectOtherItems(RoutedEventArgs e)
        {
            if (this.MultipleChoicesListSelectionKind != MultipleChoicesListSelectionKind.SELECT_ONE)
            {
                return;
            }
            var checkBox = e.Source as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            // The checked item is taken from the CheckBox Tag, so nothing is cleared if the source
            // is not a CheckBox or its Tag is not an item.
            var tag = checkBox.Tag;
            var seletedItem = tag as MyItemMultipleChoice;
            if (seletedItem == null)
            {
                return;
            }

            // Items are compared by Id, not by reference. Example: with Ids 1, 2 and 3 and item 2
            // checked, items 1 and 3 become unselected.
            foreach (var item in ItemsCollection.Where(item => item.Id != seletedItem.Id))
            {
                item.IsSelected = false;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing only collapses the control, so the items and their checks remain for the
            // next time it is shown.
            this.Visibility = Visibility.Collapsed;
        }

        public ListBox GetListBoxItems()
        {
            return this.listBoxItems;
        }

        private void SelectedItem_Unchecked(object sender, RoutedEventArgs e)
        {
            this.PassSelectedValuesToParentControl();
        }

        private void ListBoxItems_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.PassSelectedValuesToParentControl();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the mouse-down from bubbling to parent elements.
            e.Handled = true;
            this.PassSelectedValuesToParentControl();
        }
    }
}

/*
 * Wraps the relacjeGrid grid and exposes its Items and SelectedItems collections. It also keeps a
 * separate ObservableCollection of KontrahentRelacjaExtended that starts out empty.
 */
using BazaKontrahentowProject.Entities.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// Interaction logic for ListaRelacjiMiedzyKontrahentami.xaml
    /// </summary>
    public partial class ListaRelacjiMiedzyKontrahentami : UserControl
    {
        public ItemCollection Items
        {
            get
            {
                return relacjeGrid.Items;
            }
        }

        /// <summary>
        /// This is the grid's non-generic IList, so callers must cast each selected entry
        /// themselves.
        /// </summary>
        public System.Collections.IList SelectedItems
        {
            get
            {
                return relacjeGrid.SelectedItems;
            }
        }

        /// <summary>
        /// This is the backing field for ListaRelacji. The getter creates it on first read if it is
        /// null, so the property never returns null.
        /// </summary>
        private ObservableCollection<KontrahentRelacjaExtended> _ListaRelacji;

        public ObservableCollection<KontrahentRelacjaExtended> ListaRelacji
        {
            get
            {
                if (_ListaRelacji == null)
                {
                    _ListaRelacji = new ObservableCollection<KontrahentRelacjaExtended>();
                }
                return _ListaRelacji;
            }
            // The setter is private, and in this code only the constructor assigns it.
            private set
            {
                _ListaRelacji = value;
            }
        }

        public ListaRelacjiMiedzyKontrahentami()
        {
            InitializeComponent();

            // Runs after InitializeComponent and replaces any lazily created list with a fresh
            // empty one.
            ListaRelacji = new ObservableCollection<KontrahentRelacjaExtended>();
        }
    }
}

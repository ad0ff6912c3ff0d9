using System.Windows.Controls;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// The start page's list of the forms catalogue's main sections (its "topic division").
    /// </summary>
    public partial class PoleListaKategorii : UserControl
    {
        public PoleListaKategorii()
        {
            InitializeComponent();
        }

        public System.Collections.IEnumerable ListaKategorii
        {
            get { return KategorieItemsControl.ItemsSource; }
            set { KategorieItemsControl.ItemsSource = value; }
        }
    }
}

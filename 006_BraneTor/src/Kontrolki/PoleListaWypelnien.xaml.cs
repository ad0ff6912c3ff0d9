/*
 * Shows a list of fill-in examples as hyperlinks and passes the chosen example to the owning
 * OknoPrzykladyWypelnien window for display. The constructor binds the list to the items control
 * and loads the first example straight away. Clicking a link turns every link black, colours the
 * clicked one green and loads the example stored in its Tag.
 */
using BraneTor.Messages.FillInExamples.Windows;
using BraneTor.Okna;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// Interaction logic for PoleListaWypelnien.xaml
    /// </summary>
    public partial class PoleListaWypelnien : UserControl
    {
        public System.Collections.IEnumerable ListaWypelnien { get => PrzykladyWypelnienItemsControl.ItemsSource; set => this.PrzykladyWypelnienItemsControl.ItemsSource = value; }
        private OknoPrzykladyWypelnien oknoPrzykladyWypelnien;
        public PoleListaWypelnien(OknoPrzykladyWypelnien oknoPrzykladyWypelnien,System.Collections.IEnumerable listaWypelnien)
        {
            InitializeComponent();
            this.oknoPrzykladyWypelnien = oknoPrzykladyWypelnien;
            ListaWypelnien = listaWypelnien;
            // The list must hold at least one element, and every element must be a
            // PrzykladWypelnienia: First throws on an empty sequence, and Cast throws on any other
            // element type.
            PrzykladWypelnieniaWczytaj(ListaWypelnien.Cast<PrzykladWypelnienia>().First());
        }
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Resetting all links before colouring the sender leaves only the clicked link green.
            WyliczTekst();
            var hyperlink = (Hyperlink)sender;
            hyperlink.Foreground = Brushes.Green;
            var param = hyperlink.Tag;
            // A Tag of any other type loads nothing, though the link has still turned green.
            if (param is PrzykladWypelnienia wypelnienie)
            {
                PrzykladWypelnieniaWczytaj(wypelnienie);
            }
            // Marking the event handled stops the hyperlink's default navigation.
            e.Handled = true;
        }

        private void WyliczTekst()
        {
            for (int i = 0; i < PrzykladyWypelnienItemsControl.Items.Count; i++)
            {
                // Each item is wrapped in a ContentPresenter, and FindName looks up the named
                // Hyperlink inside that presenter's instance of the template.
                var contentPresenter = (ContentPresenter)PrzykladyWypelnienItemsControl.ItemContainerGenerator.ContainerFromItem(PrzykladyWypelnienItemsControl.Items[i]);
                if (contentPresenter.ContentTemplate.FindName("PrzykladHyperlink", contentPresenter) is Hyperlink przykladHyperlinkElement)
                {
                    przykladHyperlinkElement.Foreground = Brushes.Black;
                }
            }
        }
        private void PrzykladWypelnieniaWczytaj(PrzykladWypelnienia przyklad)
        {
            oknoPrzykladyWypelnien.PrzykladWypelnieniaWczytaj(przyklad);
        }
    }
}

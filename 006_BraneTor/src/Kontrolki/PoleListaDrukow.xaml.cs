/*
 * Shows a list of printouts in DrukiItemsControl, whose items source is read and written through
 * ListaDrukow. Hyperlinks inside the list are opened through ConnectionChecker instead of WPF's
 * own navigation.
 */
using BraneTorCloudStorage;
using Nordazo.InternetConnection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// Interaction logic for PoleListaDrukow.xaml
    /// </summary>
    public partial class PoleListaDrukow : UserControl
    {
        public PoleListaDrukow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes straight through to DrukiItemsControl.ItemsSource and keeps no copy of its own.
        /// </summary>
        public System.Collections.IEnumerable ListaDrukow
        {
            get
            {
                return DrukiItemsControl.ItemsSource;
            }
            set
            {
                DrukiItemsControl.ItemsSource = value;
            }
        }

        /// <summary>
        /// The sender is cast to Hyperlink, so this handler is only valid on Hyperlink elements.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink hyperlink = (Hyperlink)sender;
            string targetURL = hyperlink.NavigateUri.ToString();

            if (!String.IsNullOrEmpty(targetURL))
            {
                ConnectionChecker.Instance.OpenLinkAddress(targetURL);
            }

            // Set even when the URL is empty, so the routed event goes no further.
            e.Handled = true;
        }
    }
}

/*
 * Window that shows a license FlowDocument passed to its constructor and lets the user print or
 * close it. The constructor only stores the document; the Loaded handler puts it into the viewer.
 * When the print flag is set, the ContentRendered handler prints once the window's content has
 * been rendered, after the document is already in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BraneTor.Okna.Aktywacja
{
    /// <summary>
    /// Interaction logic for OknoTrescLicencji.xaml
    /// </summary>
    public partial class OknoTrescLicencji : Window
    {
        System.Windows.Documents.FlowDocument m_licencja = null;
        bool m_drukujPrzyOtwarciu = false;

        public OknoTrescLicencji(System.Windows.Documents.FlowDocument licencja)
        {
            InitializeComponent();

            m_licencja = licencja;
        }

        /// <summary>
        /// Passing true makes the window print the document as soon as its content is rendered.
        /// </summary>
        public OknoTrescLicencji(System.Windows.Documents.FlowDocument licencja, bool drukujPrzyOtwarciu)
        {
            InitializeComponent();

            m_licencja = licencja;
            m_drukujPrzyOtwarciu = drukujPrzyOtwarciu;
        }

        private void buttonDrukujUmowe_Click(object sender, RoutedEventArgs e)
        {
            this.DrukujUmowe();
        }

        private void OknoUmowa_Loaded(object sender, RoutedEventArgs e)
        {
            // UpdateLayout forces the newly assigned document to be measured and arranged before
            // the window renders or prints it.
            this.PoleLicencja.Document = m_licencja;
            this.PoleLicencja.UpdateLayout();
        }

        private void buttonZamknij_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DrukujUmowe()
        {
            this.PoleLicencja.Print();
        }

        private void OknoUmowa_ContentRendered(object sender, EventArgs e)
        {
            // ContentRendered comes after Loaded, so the document is already in the viewer when
            // printing starts.
            if (m_drukujPrzyOtwarciu == true)
            {
                this.DrukujUmowe();
                return;
            }
        }
    }
}

/*
 * Code-behind for a help flow document whose hyperlinks each open a configured address. Every
 * click handler picks one link setting from UstawieniaProgram and passes it to TryOpenLink.
 * TryOpenLink hands the address to the shared ConnectionChecker instance. No handler reads its
 * sender or event args, so the handlers differ only in which setting they pass.
 */
using Nordazo.InternetConnection;
using System.Windows;

namespace BraneTor.Kontrolki.Help
{
    /// <summary>
    /// Interaction logic for FlowDocumentLicenseDifference.xaml
    /// </summary>
    public partial class FlowDocumentLicenseDifference
    {
        public FlowDocumentLicenseDifference()
        {
            // InitializeComponent loads the markup half of this partial class, so the hyperlinks
            // and their handlers exist only after it runs.
            InitializeComponent();
        }

        private void TryOpenLink(string address)
        {
            // All opening is delegated to the ConnectionChecker singleton. Nothing here catches an
            // exception, so what happens when a link cannot be opened is decided by that shared
            // instance.
            ConnectionChecker.Instance.OpenLinkAddress(address);
        }

        private void HyperlinkDownloadingForms_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkFilmPobieranieFormularzy);
        }

        private void HyperlinkEDeklaracje_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkFilmEDeklaracje);
        }

        private void HyperlinkSendingJpk_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkSendingJPK);
        }

        private void HyperlinkExport_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkFilmEksportDrukuIWysylka);
        }

        private void HyperlinkPrint_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkFilmDrukowanie);
        }

        private void HyperlinkDatabase_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkFilmPodmioty);
        }

        private void HyperlinkSharedDatabase_OnClick(object sender, RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkSharedDatabase);
        }

        private void HyperlinkSprawozdanie_OnClick(object sender, RoutedEventArgs e)
        {
            TryOpenLink(UstawieniaProgram.LinkSprawozdania);
        }
    }
}

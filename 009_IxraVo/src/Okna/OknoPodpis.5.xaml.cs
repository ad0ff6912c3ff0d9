using BraneTorSharedResources.Controls.Certificates;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace IxraVo.Okna
{
    public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged, IComponentConnector
    {
        private void BorderSignedFileDrop_Drop(object sender, DragEventArgs e)
        {
            // The status starts as successful and each check below may turn it off. A drop that
            // carries no file list leaves it successful, so the user sees no error for it.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] pliki = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // A file-drop payload may still yield a null or empty array, and both count as
                    // a failed drop.
                    if (pliki == null || !pliki.Any())
                    {
                        status.Success = false;
                        status.Message = "";
                        status.Details = "";
                    }
                    // Only runs when the earlier checks passed, so an empty drop reports the
                    // empty-list case and not this one. A drop of two or more files is rejected as
                    // a whole, and none of them is taken.
                    if (status.Success && pliki.Count() > 1)
                    {
                        status.Success = false;
                        status.Message = "";
                    }
                    // The null test repeats the guard above because status.Success alone does not
                    // rule out a null array on every path through these checks. When this point is
                    // reached, pliki has exactly one element, so index 0 is always in range.
                    if (pliki != null && status.Success)
                    {
                        // The single dropped path is handed on with false as its first argument.
                        ESEb4p1GjR(false, pliki[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while reading the drop data or while handling the file ends
                // up here instead of escaping the drag-and-drop event. Its text is kept in Details
                // so the user can see it.
                status.Success = false;
                status.Message = "";
                status.Details = ex.Message;
            }
            // One error dialog is shown per drop, owned by this window, whichever check or
            // exception caused the failure.
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
        }

        private void BorderSignedFileDrop_DragEnter(object sender, DragEventArgs e)
        {
            UstawEfektPrzeciagania(e);
        }

        private void BorderSignedFileDrop_DragOver(object sender, DragEventArgs e)
        {
            UstawEfektPrzeciagania(e);
        }

        /// <summary>
        /// DragEnter and DragOver share this method so the cursor feedback stays the same for the
        /// whole drag. Only file lists are offered Copy, and everything else shows the no-drop
        /// cursor.
        /// </summary>
        private void UstawEfektPrzeciagania(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            // Marks the event as handled so the Effects set here stand for this border.
            e.Handled = true;
        }

        /// <summary>
        /// The flag makes a second call a no-op, so the XAML is loaded into this window at most
        /// once.
        /// </summary>
        public void InitializeComponent()
        {
            if (mmobmfsQL0)
            {
                return;
            }
            mmobmfsQL0 = true;
            Uri resourceLocater = new Uri("/IxraVo;component/okna/oknopodpis.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Each connection id matches one named or event-bearing element in the XAML, in
            // document order. Renumbering or reordering elements in the markup means this mapping
            // must change with it.
            switch (connectionId)
            {
                case 1:
                    window = (OknoPodpis)target;
                    // The Loaded handler is attached here, during XAML loading, so it is in place
                    // before the window is first shown.
                    window.Loaded += new RoutedEventHandler(u4QF70UW5J);
                    return;
                case 2:
                    TabControlKrokiWysylki = (TabControl)target;
                    // Changing tabs runs VxFFouTI2i. Moving between the steps therefore goes
                    // through that handler and not only through the step buttons.
                    TabControlKrokiWysylki.SelectionChanged += new SelectionChangedEventHandler(VxFFouTI2i);
                    return;
                case 3:
                    TabKrok1 = (TabItem)target;
                    return;
                // Ids 4, 16 and similar ids bind several buttons to the same handler, so one
                // handler serves the same action on different steps.
                case 4:
                    ((Button)target).Click += new RoutedEventHandler(VbZFGqp3FP);
                    return;
                // uG4bguK245 is wired to a button on almost every step, so the same handler is
                // reached from each tab.
                case 5:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 6:
                    TabKrok2 = (TabItem)target;
                    return;
                case 7:
                    webBrowserDeklaracjaXml = (WebBrowser)target;
                    return;
                case 8:
                    ((Button)target).Click += new RoutedEventHandler(nlcFluCxE2);
                    return;
                case 9:
                    ((Button)target).Click += new RoutedEventHandler(hrmFCZxIft);
                    return;
                case 10:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 11:
                    TabKrok3 = (TabItem)target;
                    return;
                case 12:
                    ((Button)target).Click += new RoutedEventHandler(HwsFcplqrM);
                    return;
                case 13:
                    ((Button)target).Click += new RoutedEventHandler(cOuFMGG5lp);
                    return;
                case 14:
                    ((Button)target).Click += new RoutedEventHandler(l4FbFYuwHU);
                    return;
                case 15:
                    ((Button)target).Click += new RoutedEventHandler(rEcb5sw3pH);
                    return;
                case 16:
                    ((Button)target).Click += new RoutedEventHandler(VbZFGqp3FP);
                    return;
                case 17:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 18:
                    TabKrok4DaneAutoryzacyjne = (TabItem)target;
                    return;
                case 19:
                    WebBrowerDaneAutoryzujaceInfo = (WebBrowser)target;
                    return;
                case 20:
                    textBoxImiePierwsze1 = (TextBox)target;
                    return;
                case 21:
                    textBoxNazwisko1 = (TextBox)target;
                    return;
                case 22:
                    textBoxBirthdayDate = (Xceed.Wpf.Toolkit.MaskedTextBox)target;
                    return;
                case 23:
                    textBoxKwotaPrzychodu = (TextBox)target;
                    return;
                case 24:
                    WebBrowerDaneAutoryzujaceTabelka = (WebBrowser)target;
                    return;
                case 25:
                    ((Button)target).Click += new RoutedEventHandler(hrmFCZxIft);
                    return;
                case 26:
                    ((Button)target).Click += new RoutedEventHandler(oNkFNTNvMP);
                    return;
                case 27:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 28:
                    TabKrok4ProfilZaufany = (TabItem)target;
                    return;
                case 29:
                    buttonShowHelp = (Button)target;
                    buttonShowHelp.Click += new RoutedEventHandler(jngbJDYxMH);
                    return;
                case 30:
                    buttonExportDocumentForSigning = (Button)target;
                    buttonExportDocumentForSigning.Click += new RoutedEventHandler(Crobw1e1cF);
                    return;
                case 31:
                    gridDocumentForSigningExportInfo = (Grid)target;
                    return;
                case 32:
                    textBlockPathToExportedDocument = (TextBlock)target;
                    return;
                case 33:
                    HyperlinkCopyPathToExportedFile = (Hyperlink)target;
                    HyperlinkCopyPathToExportedFile.Click += new RoutedEventHandler(iekbrLBCsU);
                    return;
                case 34:
                    buttonOpenBrowserForSigning = (Button)target;
                    buttonOpenBrowserForSigning.Click += new RoutedEventHandler(XPCbiasnZl);
                    return;
                case 35:
                    buttonImportSignedDocument = (Button)target;
                    buttonImportSignedDocument.Click += new RoutedEventHandler(z0vbtFKEyR);
                    return;
                case 36:
                    BorderSignedFileDrop = (Border)target;
                    // The drop target needs all three handlers. Without DragEnter and DragOver the
                    // effect would not be set to Copy, and without Drop the file would be ignored.
                    BorderSignedFileDrop.Drop += new DragEventHandler(BorderSignedFileDrop_Drop);
                    BorderSignedFileDrop.DragEnter += new DragEventHandler(BorderSignedFileDrop_DragEnter);
                    BorderSignedFileDrop.DragOver += new DragEventHandler(BorderSignedFileDrop_DragOver);
                    return;
                case 37:
                    textBlockImportSignedDocumentStatus = (TextBlock)target;
                    return;
                case 38:
                    ((Button)target).Click += new RoutedEventHandler(hrmFCZxIft);
                    return;
                case 39:
                    ((Button)target).Click += new RoutedEventHandler(GQwbsVqaSH);
                    return;
                case 40:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 41:
                    TabKrok4PodpisElektroniczny = (TabItem)target;
                    return;
                case 42:
                    CertyfikatyDataGrid = (CertificatesCollection)target;
                    return;
                case 43:
                    ((Button)target).Click += new RoutedEventHandler(hrmFCZxIft);
                    return;
                case 44:
                    ((Button)target).Click += new RoutedEventHandler(o2ibhaWS2V);
                    return;
                case 45:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 46:
                    TabKrok5 = (TabItem)target;
                    return;
                case 47:
                    webBrowserPodpisanyXml = (WebBrowser)target;
                    return;
                case 48:
                    ((Button)target).Click += new RoutedEventHandler(N2SbbVbeNg);
                    return;
                case 49:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 50:
                    TabKrok6 = (TabItem)target;
                    return;
                case 51:
                    TextBlockStatusOdpowiedzi = (TextBlock)target;
                    return;
                // The handler is attached to MouseUp of a TextBlock and not to a button Click, so
                // a click on that text runs PqFbAN3s38.
                case 52:
                    ((TextBlock)target).MouseUp += new MouseButtonEventHandler(PqFbAN3s38);
                    return;
                case 53:
                    btnWyslij = (Button)target;
                    btnWyslij.Click += new RoutedEventHandler(rImbZise1e);
                    return;
                case 54:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
                case 55:
                    TabKrok7 = (TabItem)target;
                    return;
                case 56:
                    wysylkaSukces = (TextBlock)target;
                    return;
                case 57:
                    wysylkaSukces1 = (TextBlock)target;
                    return;
                case 58:
                    ((Button)target).Click += new RoutedEventHandler(uG4bguK245);
                    return;
            }
            mmobmfsQL0 = true;
        }
    }
}

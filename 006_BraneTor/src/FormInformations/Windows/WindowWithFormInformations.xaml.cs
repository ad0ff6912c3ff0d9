/*
 * Shows an HTML string in an embedded web browser, and once the page has loaded, disables its
 * context menu and hands clicks on anchor elements to WebNavigationHelper.OpenWebPage instead of
 * following them inside the browser. Escape closes the window from both the window's and the
 * browser's key handlers, and so does the close button. Dispose only records that it ran.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using BraneTor.Kontrolki;
using mshtml;
using WPFMessages;

namespace BraneTor.FormInformations.Windows
{
    /// <summary>
    /// Interaction logic for WindowWithFormInformations.xaml
    /// </summary>
    public partial class WindowWithFormInformations : Window, IDisposable
    {
        private string html;
        private bool disposed;

        public WindowWithFormInformations(string html)
        {
            // Stored before InitializeComponent so that Window_Loaded can navigate to it later. A
            // null or empty string leaves the browser blank.
            this.html = html;

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(html)) return;
            webBrowserWithInformations.NavigateToString(html);
        }

        private void WebBrowserWithInformations_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key pressed inside the browser is marked handled, so the page receives no
            // keyboard input. Only Escape does anything, and it closes the window.
            e.Handled = true;
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void WebBrowserWithInformations_LoadCompleted(object sender, NavigationEventArgs e)
        {
            try
            {
                if (webBrowserWithInformations.Document != null)
                {
                    HTMLDocument htmlDocument =
                        (HTMLDocument) webBrowserWithInformations.Document;

                    if (htmlDocument != null)
                    {
                        // The cast to the events interface is what exposes oncontextmenu for
                        // DisableContextMenu.
                        HTMLDocumentEvents2_Event evnt = (HTMLDocumentEvents2_Event) htmlDocument;

                        DisableContextMenu(evnt);
                        AttachLinkClickHandler(htmlDocument);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while hooking into the document is shown to the user with its
                // message, owned by this window.
                Error.Show((("Brak URL strony WWW"))
                           , ex.Message, this);
            }
        }

        /// <summary>
        /// The page's own context menu is not shown: the handler answers false to every request.
        /// </summary>
        private void DisableContextMenu(HTMLDocumentEvents2_Event evnt)
        {
            evnt.oncontextmenu += eventObj => false;
        }

        private void AttachLinkClickHandler(HTMLDocument htmlDocument)
        {
            DHTMLEventHandler clickHandler;
            clickHandler = new
                DHTMLEventHandler(htmlDocument);
            // OnDocumentClick is combined into the wrapper's Handler delegate, and the wrapper
            // becomes the document's onclick.
            clickHandler.Handler = (DHTMLEvent) Delegate.Combine(clickHandler.Handler,
                new DHTMLEvent(OnDocumentClick));
            htmlDocument.onclick = clickHandler;
        }

        private void OnDocumentClick(IHTMLEventObj obj)
        {
            if (obj.srcElement.tagName != null)
            {
                // srcElement is the innermost clicked element, so only a click landing directly on
                // the A tag is intercepted.
                if (obj.srcElement.tagName == "A")
                {
                    var href = obj.srcElement.getAttribute((("href")), 0).ToString();
                    if (!string.IsNullOrEmpty(href))
                    {
                        WebNavigationHelper.OpenWebPage(href);
                    }
                    // Cancels the default navigation even when href is empty, so the browser never
                    // follows the link itself.
                    obj.returnValue = false;
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag; no resources are released.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * Shows a fixed-size window whose embedded web browser renders an HTML string passed to the
 * constructor. The constructor stores the HTML and the scroll flag, and Window_Loaded later uses
 * both to size the browser and load the page. Once the page has loaded, handlers are hooked onto
 * the MSHTML document to suppress the context menu and to open target="_blank" links through
 * ConnectionChecker. Pressing Escape closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Nordazo.InternetConnection;
using mshtml;
using WPFMessages;
using BraneTor.Kontrolki;

namespace BraneTor.Okna
{
    public partial class OknoNowosci : Window
    {
        #region Zmienne prywatne

        /// <summary>
        /// Kept until Window_Loaded, because the browser control is only usable after
        /// InitializeComponent has run.
        /// </summary>
        private string htmlCode;
        private bool windowIsScrollable;
        

        #endregion Zmienne prywatne

        #region konstruktor i metody konfiguruj¹ce obiekt

        /// <summary>
        /// Ustawia np. rozmiar okna i Ÿród³o wyœwietlanej informacji. Obiekt jest konfigurowany przed wyœwi
        /// </summary>
        public OknoNowosci(int width, int height, string html, bool windowIsScrollable)
        {
            // ustawianie wielkoœci okna
            SetWidth(width);
            SetHeight(height);
            this.htmlCode = html;
            this.windowIsScrollable = windowIsScrollable;

            // uruchomienie dzia³ania z frameworku
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting the minimum and maximum to the same value as the height stops the user from
        /// resizing the window vertically.
        /// </summary>
        private void SetHeight(int height)
        {
            this.Height = height;
            this.MinHeight = height;
            this.MaxHeight = height;
        }

        private void SetWidth(int width)
        {
            this.Width = width;
            this.MinWidth = width;
            this.MaxWidth = width;
        }

        #endregion konstruktor i metody konfigurujšce obiekt

        #region Events methods

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!windowIsScrollable)
            {
                // The browser is made 16 units wider than its rendered width when scrolling is not
                // allowed.
                this.webBrowserWithNews.Width = this.webBrowserWithNews.ActualWidth + 16;
            }

            // With a null or empty string nothing is navigated and the browser stays blank.
            if (!String.IsNullOrEmpty(this.htmlCode))
            {
                this.webBrowserWithNews.NavigateToString(htmlCode);
            }
        }

        void webBrowserWithNews_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key pressed in the browser is marked handled, so the page never receives
            // keystrokes; only Escape has an effect.
            e.Handled = true;

            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        #endregion Events methods

        #region Events of viewable components

        /// <summary>
        /// Hooking needs the loaded document, so it runs here rather than in Window_Loaded.
        /// </summary>
        private void webBrowserWithNews_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            mshtml.HTMLDocumentEvents2_Event doc;

            try
            {
                if (webBrowserWithNews.Document != null)
                {
                    HTMLDocument doc2 = (HTMLDocument)webBrowserWithNews.Document;

                    if (doc2 != null)
                    {
                        doc = (HTMLDocumentEvents2_Event)doc2;

                        DisableContextMenu(doc);

                        AttachClickHandler(doc2);
                    }
                }                    
            }
            catch(Exception exception)
            {
                // Any failure while casting or hooking the document is shown to the user, with
                // this window as the owner.
                Error.Show("Wyst¹pi³ nieoczekiwany b³¹d.", exception.Message, this);
            }
            
        }

        /// <summary>
        /// The page's own context menu is not shown: the handler answers false to every request.
        /// </summary>
        private void DisableContextMenu(HTMLDocumentEvents2_Event document)
        {
            document.oncontextmenu += eventObj => false;
        }

        private void AttachClickHandler(HTMLDocument document)
        {
            var eventHandler = new DHTMLEventHandler(document);
            eventHandler.Handler += Document_Click;
            document.onclick = eventHandler;
        }

        private void Document_Click(IHTMLEventObj obj)
        {
            if (obj.srcElement.tagName != null)
            {
                if (String.Equals(obj.srcElement.tagName, "a", StringComparison.OrdinalIgnoreCase))
                {
                    // The target attribute is compared in lowercase, so "_BLANK" also matches.
                    var linkTarget = obj.srcElement.getAttribute("target", 0).ToString().ToLowerInvariant();

                    if (linkTarget == "_blank")
                    {
                        var url = obj.srcElement.getAttribute("href", 0).ToString().ToLowerInvariant();

                        if (!String.IsNullOrEmpty(url))
                        {
                            ConnectionChecker.Instance.OpenLinkAddress(url);
                        }

                        // Setting returnValue to false cancels the browser's own navigation for
                        // the clicked link. Links without target _blank still navigate inside the
                        // browser.
                        obj.returnValue = false;
                    }
                }
            }
        }

        /// <summary>
        /// Catches Escape when the key is pressed outside the browser control.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        #endregion Events of viewable components
    }

}

/*
 * Builds a search address from the configured UstawieniaProgram.LinkSearchBrowser prefix plus the
 * trimmed, URL-encoded box text, and opens it with Process.Start. The search runs from either the
 * button or the Enter key, and any error is shown in a message box.
 */
using ExceptionExtensionProject;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// Interaction logic for SearchBarControl.xaml
    /// </summary>
    public partial class SearchBarControl : UserControl
    {
        public SearchBarControl()
        {
            InitializeComponent();
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            OpenSearchWindow();
        }
        private void OpenSearchWindow()
        {
            try
            {
                 // Trimming makes whitespace-only input empty, so it ends here without starting a
                 // process.
                 string wordToSearch = searchBarTextBox.Text.Trim();
                if (string.IsNullOrEmpty(wordToSearch))
                {
                    return;
                }

                // UrlEncode turns "a b" into "a+b" before it is appended to the prefix.
                System.Diagnostics.Process.Start(UstawieniaProgram.LinkSearchBrowser + System.Web.HttpUtility.UrlEncode(wordToSearch));
            }
            catch (Exception ee)
            {
                // Any failure, including one from Process.Start, is reported over the main window
                // rather than propagated.
                WPFMessages.Error.Show("Wystąpił problem w trakcie przeprowadzania akcji.", ee.ErrorInfo(), Application.Current.MainWindow);
            }
        }

        private void SearchBarTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                OpenSearchWindow();
            }
        }

        private void SearchBarTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text that is only whitespace is cleared on focus loss, while non-blank text is kept
            // untrimmed.
            if (string.IsNullOrWhiteSpace(searchBarTextBox.Text))
            {
                searchBarTextBox.Text = null;
            }
        }
    }
}

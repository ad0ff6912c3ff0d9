/*
 * Code-behind for a conversion window: closing it brings its owner window back to the front when
 * one is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;

namespace DrukProject
{
    /// <summary>
    /// Interaction logic for OknoKonwertowanieDruku.xaml
    /// </summary>
    public partial class OknoKonwertowanieDruku : Window
    {
        public OknoKonwertowanieDruku()
        {

            InitializeComponent();
        }

        public void Window_Closing(object sender, CancelEventArgs e)
        {
            if (sender != null)
            {
                // A window with no owner skips this step, so it closes without activating any
                // other window.
                if ((sender as Window).Owner != null)
                {
                    (sender as Window).Owner.Activate();
                }
            }
        }
    }
}

/*
 * A WPF window that copies its checkbox state into Flaga1 on the ObslugaRejestru instance passed
 * to its constructor, each time this handler runs.
 */
using BraneTor.Rejestr;
using System.Windows;

namespace BraneTor.Okna
{
    public partial class OknoStartoweInfoPdf : Window
    {
        readonly ObslugaRejestru obslugaRejestru;

        public OknoStartoweInfoPdf(ObslugaRejestru obslugaRejestru)
        {
            InitializeComponent();
            this.obslugaRejestru = obslugaRejestru;
        }

        private void NiePokazujWiecejCheckBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            // A null IsChecked, the indeterminate state of a three-state checkbox, is treated like
            // unchecked, so Flaga1 becomes false.
            if (NiePokazujWiecejCheckBox.IsChecked != null)
            {
                if (NiePokazujWiecejCheckBox.IsChecked.Value)
                    obslugaRejestru.Flaga1 = true;
                else
                    obslugaRejestru.Flaga1 = false;
            }
            else
                obslugaRejestru.Flaga1 = false;
        }
    }
}

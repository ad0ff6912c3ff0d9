/*
 * Dialog for editing one DictionaryValue's custom name. Confirming copies the text box contents
 * into UserValue and returns a DialogResult of true. Cancel returns false and leaves UserValue
 * untouched. The OK button is enabled only by user edits after the window loads, and Enter
 * triggers the save only while OK is enabled.
 */
using BazaKontrahentowProject.Entities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static BraneTor.Dictionaries.Texts.DictionariesTexts;

namespace BraneTor.Dictionaries.Windows
{
  /// <summary>
  /// Interaction logic for DictionaryValueCustomNameWindow.xaml
  /// </summary>
  public partial class DictionaryValueCustomNameWindow : Window
  {
    public DictionaryValue DictionaryValue { get; set; }

    public DictionaryValueCustomNameWindow(DictionaryValue dictionaryValue)
    {
      DictionaryValue = dictionaryValue;
      this.DataContext = DictionaryValue;
      InitializeComponent();
    }

    private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }
    private void buttonOk_Click(object sender, RoutedEventArgs e)
    {
      Zapisz();
    }

    private void Zapisz()
    {
      DictionaryValue.UserValue = textBoxNazwaWlasna.Text;
      this.DialogResult = true;
      this.Close();
    }

    private void textBoxNazwaWlasna_TextChanged(object sender, TextChangedEventArgs e)
    {
      // TextChanged can fire while the window is still initializing. Returning early keeps that
      // text from enabling OK before any user edit.
      if (!this.IsLoaded)
        return;

      buttonOk.IsEnabled = true;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      textBoxNazwaWlasna.Focus();
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        // Closing without setting DialogResult makes ShowDialog return false, so UserValue is
        // never written.
        e.Handled = true;
        Close();
        return;
      }

      if (e.Key == Key.Return && buttonOk.IsEnabled)
        Zapisz();
    }
  }
}

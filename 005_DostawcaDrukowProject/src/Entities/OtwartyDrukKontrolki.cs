using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DesignerCanvasProject;
using DrukProject;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk
    {
        /// <summary>
        /// Writes the value the user gave the element (text, check or choice) into its form control, recalculates
        /// what depends on that control and reports the change to save.
        /// </summary>
        private void KontrolkaWartoscZapisz(UIElement element)
        {
            var kontrolka = Druk?.KontrolkaByGuid((element as FrameworkElement)?.Name);
            if (kontrolka == null)
                return;

            if (element is TextBox)
                kontrolka.Text = (element as TextBox).Text;
            else if (element is ToggleButton)
                kontrolka.IsChecked = (element as ToggleButton).IsChecked == true;
            else if (element is Selector)
                kontrolka.SelectedValue = (element as Selector).SelectedValue;

            ValidateCalculations(kontrolka.Id);
            InformAboutChangesToSave();
        }

        /// <summary>
        /// A value that changed in the form control (by the calculations, an import) is shown in its element, when the
        /// element is on the current page.
        /// </summary>
        private void Kontrolka_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var kontrolka = sender as Kontrolka;
            if (kontrolka != null && _lokalizowanyUIWPFElementy.ContainsKey(kontrolka.Id))
                KontrolkaUtworz(kontrolka, false);
        }

        /// <summary>
        /// The layer takes dropped text only where the form may be edited.
        /// </summary>
        private static void StronaWlasnosciWczytaj(DesignerCanvas warstwaKontrolkiDruku, bool edycjaMozliwa)
        {
            if (warstwaKontrolkiDruku != null)
                warstwaKontrolkiDruku.AllowDrop = edycjaMozliwa;
        }

        /// <summary>
        /// Keeps the digits and the minus sign of a number typed or pasted into a numeric field; a dot or comma becomes
        /// the given decimal separator, anything else (spaces, letters) is dropped.
        /// </summary>
        private static string TekstLiczbowyOczysc(string tekst, char[] separator)
        {
            var wynik = new StringBuilder();
            foreach (char znak in tekst)
            {
                if (char.IsDigit(znak) || znak == '-')
                    wynik.Append(znak);
                else if (znak == '.' || znak == ',' || separator.Contains(znak))
                    wynik.Append(separator);
            }
            return wynik.ToString();
        }
    }
}

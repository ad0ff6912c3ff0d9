/*
 * Edits a list of multiple-choice items as plain text, one item per line with fields joined by
 * semicolons. On OK the edited text and the current list go to MultipleChoicesItemCollectionSaver.
 * A failed save shows an error and leaves the dialog open. A successful save sets DialogResult to
 * true, which MultipleChoicesItemCollectionDialogEditor checks before reading Collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DrukProject.Edytory.Helpers;

namespace DrukProject.Edytory
{
    /// <summary>
    /// Interaction logic for MultipleChoicesItemCollectionDialog.xaml
    /// </summary>
    public partial class MultipleChoicesItemCollectionDialog : Window
    {
        private const string Separator = ";";

        private List<DrukProject.Kontrolki.MyItemMultipleChoice> kolekcja;

        public List<DrukProject.Kontrolki.MyItemMultipleChoice> Collection
        {
            get
            {
                return this.kolekcja;
            }
            // Storing a list also rewrites the text box. For example, Id 1, Kod "A", Wartosc "Yes"
            // and a blank Grupa give the line "1;A;Yes". Grupa is added as a fourth field only
            // when it is not blank.
            private set
            {
                this.kolekcja = value;
                StringBuilder tekst = new StringBuilder();
                foreach (DrukProject.Kontrolki.MyItemMultipleChoice item in Collection)
                {
                    tekst.Append(item.Id + Separator + item.Kod + Separator + item.Wartosc);
                    if (!string.IsNullOrWhiteSpace(item.Grupa))
                    {
                        tekst.Append(Separator + item.Grupa);
                    }
                    tekst.Append(Environment.NewLine);
                }
                this.ElementyTextBox.Text = tekst.ToString();
            }
        }

        public MultipleChoicesItemCollectionDialog(List<DrukProject.Kontrolki.MyItemMultipleChoice> collection)
        {
            // Must run before Collection is set, because the setter writes to ElementyTextBox.
            this.InitializeComponent();
            // A null list is replaced with an empty one, so the setter's loop can run and the text
            // box starts empty.
            if (collection == null)
            {
                collection = new List<Kontrolki.MyItemMultipleChoice>()
                {

                };
            }
            this.Collection = collection;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            SaveCollection();           
        }

        private void SaveCollection()
        {
            // The saver gets the same list object that Collection returns to callers.
            StatusOperacji.Status wynik = new MultipleChoicesItemCollectionSaver(this.ElementyTextBox.Text, Collection).CollectionSave();
            if (wynik.Success == false)
            {
                WPFMessages.Error.Show(wynik.Message, wynik.Details, Application.Current.MainWindow);
                return;
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}

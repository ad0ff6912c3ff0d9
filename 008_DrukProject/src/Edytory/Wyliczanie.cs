/*
 * Provides two WPF dialogs and a property-grid editor for editing values as text.
 * ItemCollectionDialog writes a list of items into a text box, one "value;text[;group]" line per
 * item, and parses the lines back into that same list when confirmed. TextDialog shows a single
 * string for free editing. TextDialogEditor opens a TextDialog for a writable property and copies
 * the result back only when the dialog is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;

namespace DrukProject.Edytory
{
    /// <summary>
    /// Interaction logic for ItemCollectionDialog.xaml
    /// </summary>
    public partial class ItemCollectionDialog : Window
    {
        
        private List<Kontrolki.MyItemStringDecimal> kolekcja;

        /// <summary>
        /// Setting the list also rewrites the text box, so the list and the text agree when the
        /// dialog opens. For example, an item with Wartosc 5, Tekst "Pięć" and an empty Grupa
        /// becomes the line "5;Pięć".
        /// </summary>
        public List<Kontrolki.MyItemStringDecimal> Kolekcja
        {
            get { return kolekcja; }
            private set
            {
                kolekcja = value;
                StringBuilder sb = new StringBuilder();
                foreach (var item in Kolekcja)
                {
                    sb.Append($"{item.Wartosc};{item.Tekst}");
                    if (!string.IsNullOrWhiteSpace(item.Grupa))
                    {
                        sb.Append(";"+item.Grupa);
                    }
                    sb.Append(Environment.NewLine);
                }
                ElementyTextBox.Text = sb.ToString();
            }
        }

        public ItemCollectionDialog(List<Kontrolki.MyItemStringDecimal> kolekcja)
        {
            InitializeComponent();
            // A null argument becomes an empty list, so the setter's loop and later Clear calls
            // always have a list to work on.
            if (kolekcja == null)
            {
                kolekcja = new List<Kontrolki.MyItemStringDecimal>();
            }
            this.Kolekcja = kolekcja;

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            string wartoscTekstowa = ElementyTextBox.Text;
            try
            {
                // This clears and refills the list object that was passed to the constructor, not
                // a copy. If a line fails, the list keeps only the items parsed before that line.
                Kolekcja.Clear();
                // Trimming first removes trailing newlines, so LineCount does not count an empty
                // last line that would fail the two-to-three-part check.
                ElementyTextBox.Text = ElementyTextBox.Text.Trim();
                int iloscWierszy = ElementyTextBox.LineCount;
                for (int i = 0; i < iloscWierszy; i++)
                {
                    // A line such as "5;Pięć;A" splits into three parts: the value 5, the text
                    // "Pięć" and the group "A". A text that itself contains ';' gives too many
                    // parts and is rejected.
                    string[] todajElementy = ElementyTextBox.GetLineText(i).Trim().Split(';');
                    if (todajElementy.Length<2 || todajElementy.Length > 3)
                    {
                        throw new ArgumentException("Brak żadnych elementów w linii " + (i + 1) + " tekstu trzeba dodać co najmniej element z tekstem lub liczbą.");
                    }
                    decimal wartosc;
                    // TryParse uses the current culture, so the expected decimal separator depends
                    // on the system settings.
                    if (!decimal.TryParse(todajElementy[0], out wartosc))
                    {
                        throw new ArgumentException("Element " + todajElementy[0] + " na linii " + (i + 1) + " nie jest liczbą.");
                    }
                    string tekst = todajElementy[1];
                    string grupa = null;
                    if (todajElementy.Length==3)
                    {
                        grupa = todajElementy[2];
                    }
                    Kolekcja.Add(new Kontrolki.MyItemStringDecimal()
                    {
                        Wartosc = wartosc,
                        Tekst = tekst,
                        Grupa = grupa
                    });
                }
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {

                WPFMessages.Error.Show("Niepoprawnie wprowadzone dane", ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), Application.Current.MainWindow);
            }
            finally
            {
                // This also runs after a successful parse. It puts back the untrimmed text that
                // the trim above had changed.
                ElementyTextBox.Text = wartoscTekstowa;
            }

        }
    }
    /// <summary>
    /// Interaction logic for TextDialog.xaml
    /// </summary>
    public partial class TextDialog : Window
    {
        public string Formula
        {
            get
            {
                return FormulaTextBox.Text;
            }
            private set
            {
                this.FormulaTextBox.Text = value;
            }
        }

        public TextDialog(string formula)
        {
            InitializeComponent();
            Formula = formula;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

    }

    public class TextDialogEditor : PropertyEditor
    {
        public TextDialogEditor()
            : base()
        {
            this.InlineTemplate = EditorKeys.TextDialogEditorKey;
        }

        /// <summary>
        /// The edit is skipped when the property is read-only. The current value is passed in with
        /// surrounding whitespace removed, and the property changes only when the dialog returns
        /// true.
        /// </summary>
        public override void ShowDialog(PropertyItemValue propertyValue, IInputElement commandSource)
        {
            if (propertyValue as PropertyItemValue == null)
            {
                return;
            }

            if (!propertyValue.ParentProperty.IsReadOnly)
            {
                TextDialog elementyDialog = new TextDialog(propertyValue.StringValue.Trim());

                bool? retVal = elementyDialog.ShowDialog();
                if (retVal == true)
                {
                    propertyValue.StringValue = elementyDialog.Formula;
                }
            }
        }

    }
}

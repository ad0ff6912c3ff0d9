/*
 * A WPF dialog that validates an XML input against an XSD schema and reports the outcome through
 * bindable properties. The Loaded handler resets the display to an in-progress state, and after
 * the first render OnContentRendered runs the validation synchronously on the UI thread. The
 * validation result picks the status text, colour and detail message, then enables the preview
 * link and the close button. On success, with closeWindowWhenThereAreNoErrors set, the window
 * closes itself right away. The preview link saves the plikXml string to a user-chosen file.
 */
using System;
using System.Windows;
using System.IO;
using System.Xml;
using System.Windows.Media;
using WPFMessages;
using IxraVo.Klasy;
using System.Windows.Controls;
using IxraVo.Helpers;
using ExceptionExtensionProject;
using System.ComponentModel;

namespace IxraVo.Okna
{
    public partial class OknoWeryfikacjaXml : Window, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set once by the constructor. plikXml is passed to Xml.ValidXML and is also written out
        /// as the file's text by the preview link.
        /// </summary>
        private string plikXml;
        private string schematXsd;
        private readonly string defaultNamespace;
        /// <summary>
        /// When true, a successful validation closes the window without waiting for the close
        /// button.
        /// </summary>
        private bool closeWindowWhenThereAreNoErrors;
        private string statusWeryfikacji;
        private bool wynikWalidacji;
        private string instrukcjaTekst;
        private string instrukcjaSzczegoly;
        private Brush instrukcjaKolor;
        private bool czyPokazacInstrukcje;
        private bool czyPokazacPodglad;
        private bool buttonZamknijIsEnabled;
        private bool czyPokazacOpisBledu;
        private int postep;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call means raising a change with no bound listeners does
            // nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every bindable property below follows the same pattern. The setter stores the value and
        /// raises PropertyChanged only when it differs, so assigning the same value twice causes no
        /// extra binding refresh.
        /// </summary>
        public string StatusWeryfikacji
        {
            get => statusWeryfikacji;
            set
            {
                if (value != statusWeryfikacji) {
                    statusWeryfikacji = value;
                    OnPropertyChanged(nameof(StatusWeryfikacji));
                }
            }
        }

        public bool WynikWalidacji
        {
            get => wynikWalidacji;
            // The private setter means only this class can set the outcome, so callers can read it
            // but not change it.
            private set
            {
                if (value != wynikWalidacji) {
                    wynikWalidacji = value;
                    OnPropertyChanged(nameof(WynikWalidacji));
                }
            }
        }

        public string InstrukcjaTekst
        {
            get => instrukcjaTekst;
            set
            {
                if (value != instrukcjaTekst) {
                    instrukcjaTekst = value;
                    OnPropertyChanged(nameof(InstrukcjaTekst));
                }
            }
        }

        public string InstrukcjaSzczegoly
        {
            get => instrukcjaSzczegoly;
            set
            {
                if (value != instrukcjaSzczegoly) {
                    instrukcjaSzczegoly = value;
                    OnPropertyChanged(nameof(InstrukcjaSzczegoly));
                }
            }
        }

        public Brush InstrukcjaKolor
        {
            get => instrukcjaKolor;
            set
            {
                if (value != instrukcjaKolor) {
                    instrukcjaKolor = value;
                    OnPropertyChanged(nameof(InstrukcjaKolor));
                }
            }
        }

        public bool CzyPokazacInstrukcje
        {
            get =>  czyPokazacInstrukcje;
            set
            {
                if (value != czyPokazacInstrukcje) {
                    czyPokazacInstrukcje = value;
                    OnPropertyChanged(nameof(CzyPokazacInstrukcje));
                }
            }
        }

        public bool CzyPokazacPodglad
        {
            get => czyPokazacPodglad;
            set
            {
                if (value != czyPokazacPodglad) {
                    czyPokazacPodglad = value;
                    OnPropertyChanged(nameof(CzyPokazacPodglad));
                }
            }
        }

        public bool ButtonZamknijIsEnabled
        {
            get => buttonZamknijIsEnabled;
            set
            {
                if (value != buttonZamknijIsEnabled) {
                    buttonZamknijIsEnabled = value;
                    OnPropertyChanged(nameof(ButtonZamknijIsEnabled));
                }
            }
        }

        public bool CzyPokazacOpisBledu
        {
            get => czyPokazacOpisBledu;
            set
            {
                if (value != czyPokazacOpisBledu) {
                    czyPokazacOpisBledu = value;
                    OnPropertyChanged(nameof(CzyPokazacOpisBledu));
                }
            }
        }

        public int Postep
        {
            get => postep;
            set
            {
                if (value != postep) {
                    postep = value;
                    OnPropertyChanged(nameof(Postep));
                }
            }
        }

        public void Dispose() { }

        /// <summary>
        /// Only stores the inputs. Null checks on the XML and schema are deferred to
        /// WeryfikujPlikXml, so a null argument is reported in a message box rather than thrown
        /// here.
        /// </summary>
        public OknoWeryfikacjaXml(string plikXml, string schematXsd, string defaultNamespace, bool closeWindowWhenThereAreNoErrors)
        {
            InitializeComponent();
            this.plikXml = plikXml;
            this.schematXsd = schematXsd;
            this.defaultNamespace = defaultNamespace;
            this.closeWindowWhenThereAreNoErrors = closeWindowWhenThereAreNoErrors;
            WpfHelper.WpfHelper.SetHelpKeyword(this, "DesignerNordazo_Helpkeywords_Walidacja_XML_Pliki");
        }

        #region Private methods

        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads Owner.Icon, so the window must be shown with Owner assigned. A null Owner
            // throws NullReferenceException here.
            this.Icon = this.Owner.Icon;
            this.Title =
                "EDeklaracje - " + Titles.EDeklaracjeProceduraWeryfikacjaXml;
            CzyscElementyOkna();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Validation starts only after the first render, so the cleared in-progress state from
            // the Loaded handler is already on screen while it runs.
            WeryfikujPlikXml();
        }

        /// <summary>
        /// Hides the result panels and disables closing until validation finishes. Postep at 50
        /// marks the midpoint, and WeryfikujPlikXml later moves it to 100.
        /// </summary>
        private void CzyscElementyOkna()
        {
            CzyPokazacInstrukcje = false;
            CzyPokazacOpisBledu = false;
            ButtonZamknijIsEnabled = false;
            CzyPokazacPodglad = false;
            StatusWeryfikacji = "Trwa weryfikacja poprawności pliku XML...";
            Postep = 50;
            // Forces a layout pass so the reset values are measured before the blocking validation
            // begins.
            this.UpdateLayout();
        }

        private void WeryfikujPlikXml()
        {
            // Stays at its default value when the XML or schema is null or when ValidXML throws.
            // The branch below then decides on that default.
            StrukturaXmlWalidacja plikPoprawny = default(StrukturaXmlWalidacja);

            // Each missing input shows its own error message but skips validation. The method
            // still continues to the result display and enables closing.
            if (plikXml == null) {
                WPFMessages.Error.Show("Nie można przeprowadzić operacji, ponieważ nie wskazano pliku XML.", this);
            }
            else if (schematXsd == null) {
                WPFMessages.Error.Show("Nie można przeprowadzić operacji, ponieważ nie odnaleziono schematu XML.", this);
            }
            else {
                try {
                    plikPoprawny = Xml.ValidXML(plikXml, schematXsd, defaultNamespace);
                } catch (Exception e) {
                    // The exception details are shown to the user and not rethrown. The method
                    // then reports the default result as a failure.
                    WPFMessages.Error.Show(IxraVo.Validation.Texts.GeneralXmlValidationError, e.ErrorInfo(), this);
                }
            }

            if (plikPoprawny.Status) {
                StatusWeryfikacji = "Biznesowa weryfikacja XML zakończona sukcesem.";
                CzyPokazacInstrukcje = true;
                InstrukcjaKolor = Brushes.Green;
                InstrukcjaTekst =
                    "Weryfikacja XML zakończona pomyślnie, oraz bez ostrzeżeń.\r\nWykonano WALIDACJĘ SCHEMATU i SEMANTYKI";
                CzyPokazacOpisBledu = false;
                Postep = 100;
                // The backing field is assigned directly here rather than through the
                // WynikWalidacji property.
                wynikWalidacji = true;
            }
            else {
                StatusWeryfikacji = "Niestety, nie można kontynuować operacji, ponieważ w schemacie XML wykryto błąd.";
                InstrukcjaTekst = string.Empty;
                InstrukcjaKolor = Brushes.Red;

                // A non-null Message means the validator produced error details, which are shown
                // in the detail area. Otherwise only a generic failure line appears, covering the
                // null-input and exception paths.
                if (plikPoprawny.Message != null) {
                    InstrukcjaTekst = "Plik XML zawiera błędy. Szczegóły dotyczące problemu:";
                    CzyPokazacOpisBledu = true;
                    InstrukcjaSzczegoly = plikPoprawny.Message;
                }
                else {
                    InstrukcjaTekst = "Nie udało się przeprowadzić weryfikacji pliku XML.";
                    CzyPokazacOpisBledu = false;
                }

                CzyPokazacInstrukcje = true;
                Postep = 100;
                wynikWalidacji = false;
            }

            // Both outcomes end the same way: the preview link becomes visible and the close
            // button enabled, so the user is never left with a disabled window.
            CzyPokazacPodglad = true;
            ButtonZamknijIsEnabled = true;

            // Auto-close happens only on success with the flag set. A failed check always leaves
            // the window open so the errors can be read.
            if (wynikWalidacji && closeWindowWhenThereAreNoErrors)
                this.Close();
        }

        #endregion

        /// <summary>
        /// Asks for a target path and writes the plikXml string as the file's content. A cancelled
        /// dialog or an empty file name writes nothing.
        /// </summary>
        private void previewLink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = null;
            try {
                saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "XML | *.XML";

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    if (!string.IsNullOrEmpty(saveFileDialog.FileName)) {
                        try {
                            // UTF8Encoding(false) writes UTF-8 without a byte-order mark. A write
                            // failure is caught and shown without closing the dialog.
                            File.WriteAllText(saveFileDialog.FileName, plikXml, new System.Text.UTF8Encoding(false));
                            WPFMessages.Information.Show("Plik został zapisany do wskazanej lokalizacji i może zostać otwarty w przeglądarce internetowej celem dokonania podglądu.", this);
                        } catch (Exception ex) {
                            WPFMessages.Error.Show("Nie udało się zapisać pliku SAF-T do wskazanej lokalizacji. Szczegóły dotyczące problemu: ", ex.ErrorInfo(), this);
                        }
                    }
                }

            } finally {
                // The finally block disposes the WinForms dialog whether saving succeeded, failed
                // or was cancelled.
                if (saveFileDialog != null)
                    saveFileDialog.Dispose();
            }
        }

        /// <summary>
        /// Reachable only after validation finishes, since ButtonZamknijIsEnabled stays false until
        /// then.
        /// </summary>
        private void btnZamknij_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

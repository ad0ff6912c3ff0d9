/*
 * Shows a modal list of validation errors and lets the user either send the document anyway or
 * just close the window. The window is its own data context, so the XAML binds straight to
 * ValidationErrors. After the window closes, the caller reads SendDocumentDespiteErrors.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoBladStatusVat.xaml
    /// </summary>
    public partial class OknoBladStatusVat : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stays false unless the send button is clicked, so closing by any other means counts as
        /// not sending.
        /// </summary>
        public bool SendDocumentDespiteErrors { get; private set; }

        private ObservableCollection<DrukProject.Entities.KontrolkaWalidacja> validationErrors;
        public ObservableCollection<DrukProject.Entities.KontrolkaWalidacja> ValidationErrors
        {
            get { return validationErrors; }
            // Raising the notification makes bindings refresh when the whole collection is
            // replaced.
            set { validationErrors = value; OnPropertyChanged("ValidationErrors"); }
        }

        public OknoBladStatusVat(ObservableCollection<DrukProject.Entities.KontrolkaWalidacja> validationErrors)
        {
            InitializeComponent();
            this.DataContext = this;
            ValidationErrors = validationErrors;
        }

        private void buttonSend_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so the flag is ready once the dialog returns.
            SendDocumentDespiteErrors = true;
            this.Close();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

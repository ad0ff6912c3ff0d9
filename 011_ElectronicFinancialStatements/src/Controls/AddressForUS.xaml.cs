/*
 * Lets the user pick a tax office from a dictionary list shown in two combo boxes, a plain one and
 * one with a filter, and keeps their selection and visible text in step. The chosen
 * DictionaryValue is held in UrzadSkarbowySlownik, which raises PropertyChanged. It is read from a
 * FinancialStatementViewModel when the control loads and pushed back to it each time the filtered
 * box is synchronised. A routed command, enabled only while the chosen entry has a key, queries
 * the office's REST service and passes the returned EspLink to ConnectionChecker.OpenLinkAddress;
 * failures and caught exceptions are reported in message dialogs.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject.Entities;
using BraneTorSharedResources.Controls;
using UsApiManager;
using WPFMessages;
using ElectronicFinancialStatements.ViewModels;
using BazaKontrahentowProject.Entities.Helpers;
using System;
using UsApiManager.Entities;
using Nordazo.InternetConnection;
using UsApiManager.Enums;
using System.Windows.Input;
using ElectronicFinancialStatements.KasApi.Configuration;
using StatusOperacji;
using ExceptionExtensionProject;

namespace ElectronicFinancialStatements.Controls
{
    public partial class AddressForUS: INotifyPropertyChanged
    {
        /// <summary>
        /// Powiadomienie przy zmianie wartości właściwości
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for the chosen office; null means nothing is chosen, which also disables
        /// the check command.
        /// </summary>
        private DictionaryValue urzadSkarbowySlownik;

        /// <summary>
        /// Metoda wyzwalająca PropertyChanged. Przyjmuje nazwę zmienionej właściwości
        /// </summary>
        void OnPropertyChanged(string x)
        {
            // Copying the handler into a local means a listener removed between the null check and
            // the call cannot cause a call on null.
            PropertyChangedEventHandler @event = this.PropertyChanged;
            if (@event == null)
                return;
           
            @event?.Invoke(this, new PropertyChangedEventArgs(x));
        }
        public AddressForUS()
        {
            InitializeComponent();
            // In the designer the constructor stops after building the visual tree, so the
            // dictionary collection is not read there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // Both boxes get the same collection instance, so an item selected in one is also a
            // valid SelectedItem for the other.
            comboBoxUrzadSkarbowy.ItemsSource = SlownikHelper.UrzedySkarboweKolekcjaZeSlownika;
            comboBoxUrzedySkarboweZFiltrem.ItemsSource = SlownikHelper.UrzedySkarboweKolekcjaZeSlownika;
        }
        #region Property
        public DictionaryValue UrzadSkarbowySlownik
        {
            get => urzadSkarbowySlownik;
            set
            {
                urzadSkarbowySlownik = value;
                // Raised on every assignment, even when the same value is set again.
                OnPropertyChanged(nameof(UrzadSkarbowySlownik));
            }
        }
        #endregion Property
        #region Method
        private void comboBoxUrzedySkarboweZFiltrem_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The sender is cast to ComboBox; if it is not one, the cast gives null and
            // SynchronizeCombobox returns without changing anything.
            SynchronizeCombobox(sender as ComboBox, comboBoxUrzedySkarboweZFiltrem);
        }
        /// <summary>
        /// Copies the plain box's selection into the filtered box, hides the plain box, sets the
        /// filtered box's text and then pushes the current UrzadSkarbowySlownik to the view model.
        /// </summary>
        private void SynchronizeCombobox(ComboBox comboBox, ComboBoxWithFilter comboBoxWithFilter)
        {
            if (comboBox == null)
                return;
            if (comboBoxWithFilter == null)
                return;
            comboBox.Visibility = Visibility.Collapsed;
            comboBoxWithFilter.SelectedItem = comboBox.SelectedItem;
            var Selected = comboBox.SelectedItem as DictionaryValue;
            if (Selected == null)
            {
                comboBoxWithFilter.SetSelectedText(string.Empty);
                UpdateDocumentUsEsp();
                return;
            }
            // The text prefers UserValue when it is not empty, otherwise Value; for example, an
            // entry with UserValue "" and Value "A" shows "A", while no selection clears the text.
            if (!(string.IsNullOrEmpty(Selected.UserValue)))
            {
                comboBoxWithFilter.SetSelectedText(Selected.UserValue);
                UpdateDocumentUsEsp();
                return;
            }
            comboBoxWithFilter.SetSelectedText(Selected.Value);
            UpdateDocumentUsEsp();
        }

        private void comboBoxUrzadSkarbowy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizeComboboxWithFilter(sender as ComboBoxWithFilter, comboBoxUrzadSkarbowy);
        }
        /// <summary>
        /// Works in the reverse direction: copies the filtered box's selection into the plain box
        /// and stores it in UrzadSkarbowySlownik; a selected item that is not a DictionaryValue
        /// stores null.
        /// </summary>
        private void SynchronizeComboboxWithFilter(ComboBoxWithFilter comboBoxWithFilter, ComboBox comboBox)
        {
            if (comboBoxWithFilter == null)
                return;
            if (comboBox == null)
                return;
            comboBox.SelectedItem = comboBoxWithFilter.SelectedItem;
            UrzadSkarbowySlownik = comboBox.SelectedItem as DictionaryValue;
        }
        private void ComboBoxWithFilter_GotFocus(object sender, RoutedEventArgs e)
        {
            // On focus the filtered box is refreshed from the plain box, so its text matches the
            // plain box's current selection.
            SynchronizeCombobox(comboBoxUrzadSkarbowy, sender as ComboBoxWithFilter);
        }
        #region Command
        private void ExecuteCheckUsApiCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is disabled when no office is chosen or the chosen entry has a null Key.
            e.CanExecute = UrzadSkarbowySlownik == null ? false : UrzadSkarbowySlownik.Key != null;
        }
        private void ExecuteCheckUsApiCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CheckUsApi();
        }
        private void CheckUsApi()
        {
            try
            {
                StatusOperacji.Status status;
                Response response = null;
                // The manager is built from the configured REST address and the office key; the
                // CanExecute rule means UrzadSkarbowySlownik is expected to be set here.
                UsApiManager.UsApiManager usApiManager = new UsApiManager.UsApiManager(AddressUS.GetRestServicesAddress().AbsoluteUri, UrzadSkarbowySlownik.Key);
                // Reachability is tested first, so an unreachable service is reported with the
                // connection status message, not as a data error.
                status = ConnectionChecker.Instance.CheckConnection(usApiManager.FullAddress);
                if (!status.Success)
                {
                    Error.Show(status.Message, status.Details, Application.Current.MainWindow);
                    return;
                }
                status = usApiManager.GetDataFromUS(out response);
                if (!status.Success)
                {
                    Error.Show(Texts.Errors.GettingDataFromUSError, status.Message, Application.Current.MainWindow);
                    return;
                }
                if (response == null)
                {
                    Information.Show(Texts.Errors.GettingDataFromUSError, Application.Current.MainWindow);
                    return;
                }
                // A failed response whose Code matches the 204 enum text is shown as information;
                // any other failed code is an error showing code and message on separate lines.
                if (!response.Status)
                {
                    if (response.Code == StatusCode._204.ToString())
                    {
                        Information.Show(Texts.Information.USCheckStatusWithoutData, Application.Current.MainWindow);
                        return;
                    }
                    Error.Show(Texts.Errors.GettingDataFromUSError, string.Concat(response.Code, Environment.NewLine, response.Message), Application.Current.MainWindow);
                    return;
                }
                // A successful 200 response with an empty EspLink ends silently; a successful
                // response with any other code is reported as an error.
                if (response.Code == StatusCode._200.ToString())
                {
                    if (string.IsNullOrEmpty(response.EspLink))
                        return;
                    ConnectionChecker.Instance.OpenLinkAddress(response.EspLink);
                    return;
                }
                Error.Show(Texts.Errors.GettingDataFromUSError, string.Concat(response.Code, Environment.NewLine, response.Message), Application.Current.MainWindow);
            }
            catch (Exception ex)
            {
                Error.Show(Texts.Errors.GettingDataFromUSError, ex.ErrorInfo(), Application.Current.MainWindow);
            }
        }
        #endregion Command
        /// <summary>
        /// Does nothing when DataContext is not a FinancialStatementViewModel, for example before
        /// it has been assigned.
        /// </summary>
        private void UpdateDocumentUsEsp()
        {
            if (!(DataContext is FinancialStatementViewModel))
                return;
            (DataContext as FinancialStatementViewModel).DocumentUpdateUsEsp(UrzadSkarbowySlownik);
        }
        private void LoadedSetDataContext(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is FinancialStatementViewModel))
                return;
            FinancialStatementViewModel financialStatementViewModel = DataContext as FinancialStatementViewModel;
            // Going through the property setter raises PropertyChanged for the value loaded from
            // the view model.
            UrzadSkarbowySlownik = financialStatementViewModel.DocumentGetUsEsp();
        }
        #endregion Method


    }
}

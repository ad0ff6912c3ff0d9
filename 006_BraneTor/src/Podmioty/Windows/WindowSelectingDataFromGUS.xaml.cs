/*
 * Shows the records from a GUS response in a grid and lets the user pick one. Choosing a row
 * stores it in SelectedDataFromGUS and enables OK. OK or a double click then closes the window
 * with DialogResult true, but only once a record has been chosen.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GUSApiManager;
using GUSApiManager.Entities;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Interaction logic for WindowSelectingDataFromGUS.xaml
    /// </summary>
    public partial class WindowSelectingDataFromGUS
    {
        public Data SelectedDataFromGUS { get; private set; }
        public string SearchedValue { get; set; }
        public string SearchedBy { get; set; }

        public ObservableCollection<Data> DataFromGUSCollection { get; set; }

        public WindowSelectingDataFromGUS(Response response)
        {
            // The collection and search labels are set before InitializeComponent, so they already
            // hold values when the XAML loads. SearchedBy is the enum member name in upper case,
            // so a member named Abc shows as ABC.
            DataFromGUSCollection = new ObservableCollection<Data>(response.Data);
            SearchedValue = response.SearchValue;
            SearchedBy = response.SearchBy.ToString().ToUpper();

            this.InitializeComponent();
        }

        private void GUSDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = GUSDataGrid.SelectedItem;
            
            // A cleared selection is ignored, so the last chosen record stays selected and OK
            // stays enabled.
            if (selectedItem != null)
            {
                var data = selectedItem as Data;

                SelectedDataFromGUS = data;
                buttonOk.IsEnabled = true;
            }
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            if (SelectedDataFromGUS == null)
                return;

            DialogResult = true;
            this.Close();
        }

        private void GUSDataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Guards against a double click on the grid before any row has been chosen.
            if (SelectedDataFromGUS == null)
                return;

            DialogResult = true;
            this.Close();
        }
    }
}

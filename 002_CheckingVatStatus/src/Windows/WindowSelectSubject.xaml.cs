/*
 * Dialog that lists candidate subjects for a searched value and lets the user pick one. Selecting
 * a grid row stores the subject and enables the OK button. Then either OK or a double-click
 * confirms the choice. Confirming sets DialogResult to true and closes the window only when a
 * subject has been chosen. Otherwise the dialog stays open.
 */
namespace CheckingVatStatus.Windows
{
    using CheckingVatStatus.Entitites;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Logika interakcji dla klasy WindowSelectSubject.xaml
    /// </summary>
    public partial class WindowSelectSubject : Window
    {
        /// <summary>
        /// Set only from grid selection. It stays null until the user selects a Subject row.
        /// </summary>
        public Subject SelectedSubject { get; private set; }

        public List<Subject> SubjectList { get; }

        public string SearchedValue { get; }

        public WindowSelectSubject(List<Subject> subjectList, string searchedValue)
        {
            // Both values are assigned before InitializeComponent, so they already hold data when
            // the markup loads.
            SubjectList = subjectList;
            SearchedValue = searchedValue;

            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            object data = DataGridSubjects.SelectedItem;

            // Any item that is not a Subject, including null when the selection clears, leaves the
            // earlier choice and the button state as they were.
            if (data is Subject)
            {
                SelectedSubject = data as Subject;
                buttonOk.IsEnabled = true;
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ConfirmSelection();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            ConfirmSelection();
        }

        private void ConfirmSelection()
        {
            // A double-click made before any row was selected does nothing, because
            // SelectedSubject is still null.
            if (SelectedSubject != null)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}

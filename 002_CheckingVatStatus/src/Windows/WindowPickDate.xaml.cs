namespace CheckingVatStatus.Windows
{
    using System;
    using System.Windows;

    /// <summary>
    /// Asks for another date of the flat file when the chosen day's file cannot be reached.
    /// </summary>
    public partial class WindowPickDate : Window
    {
        public DateTime? SelectedDate => datePicker.SelectedDate;

        public WindowPickDate(DateTime date)
        {
            InitializeComponent();

            datePicker.SelectedDate = date;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDate.HasValue)
            {
                DialogResult = true;
            }
        }
    }
}

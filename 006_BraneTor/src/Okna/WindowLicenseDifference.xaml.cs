/*
 * A WPF dialog whose header text is picked once, when the window is built, from the mode the
 * caller passes in. The window is its own DataContext, so XAML bindings read WindowHeader and are
 * refreshed through PropertyChanged. Pressing OK sets DialogResult to true, which the caller of
 * ShowDialog receives.
 */
using BraneTor.Enums;
using System;
using System.ComponentModel;
using System.Windows;

namespace BraneTor.Okna
{
    public partial class WindowLicenseDifference : Window, INotifyPropertyChanged
    {
        private string windowHeader;
        public string WindowHeader
        {
            get { return windowHeader; }
            // Notification fires only when the text really changes, so repeated assignments of the
            // same value don't refresh bindings.
            set { if (windowHeader != value) {windowHeader = value; NotifyPropertyChanged("WindowHeader"); }}
        }

        private readonly WindowLicenseDifferencesMode windowLicenseDifferencesMode;
        public WindowLicenseDifferencesMode WindowLicenseDifferencesMode
        {
            get { return windowLicenseDifferencesMode; }
        }
        public WindowLicenseDifference(WindowLicenseDifferencesMode windowLicenseDifferencesMode)
        {
            this.InitializeComponent();
            // Binding against the window itself lets the XAML reach WindowHeader directly.
            DataContext = this;
            this.windowLicenseDifferencesMode = windowLicenseDifferencesMode;
            // This must follow the field assignment above, or the enum's default value would
            // choose the header.
            GenerateWindowHeader();
        }

        private void GenerateWindowHeader()
        {
            // A mode other than these two leaves WindowHeader null.
            if(WindowLicenseDifferencesMode == WindowLicenseDifferencesMode.LICENSE_ACTIVATION)
                WindowHeader = "Aktywacja aplikacji";
            else if(WindowLicenseDifferencesMode == WindowLicenseDifferencesMode.LICENSE_CHANGE)
                WindowHeader = "Zmiana ";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String property)
        {
            // No binding may have subscribed yet, hence the null check.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            this.DialogResult = true;
        }
    }
}

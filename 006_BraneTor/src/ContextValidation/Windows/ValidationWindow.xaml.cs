/*
 * Code-behind for the validation result window: the constructor binds the view model and config,
 * then sets up the continue button and the title. Only the continue button sets DialogResult to
 * true. Closing, Escape or a move-to-control request close the window otherwise, and a
 * move-to-control request also records which form and control the caller should show.
 */
using BraneTor.ContextValidation.Config;
using BraneTor.ContextValidation.Controls;
using BraneTor.ContextValidation.Events;
using System;
using System.Windows;
using System.Windows.Input;
using BraneTor.ContextValidation.Texts;
using WPFMessages;
using BraneTor.ContextValidation.Enums;

namespace BraneTor.ContextValidation.Windows
{
    /// <summary>
    /// Interaction logic for ValidationWindow.xaml
    /// </summary>
    public partial class OknoWalidacja : Window
    {
        /// <summary>
        /// Stays unset unless the validation view raised a move-to-control request, so read it only
        /// after the window has closed.
        /// </summary>
        public String FormControlIdToShow { get; private set; }

        public Guid PackageFormIdToShow { get; private set; }

        public ValidationConfig ValidationConfig { get; private set; }
        
        public OknoWalidacja(ValidationViewModel validationViewModel, ValidationConfig validationConfig)
        {
            InitializeComponent();
            // DataContext must be set before SetupWindow, because SetupWindow reads the view model
            // back from it.
            DataContext = validationViewModel;
            ValidationConfig = validationConfig;
            this.SetupWindow();
        }

        private void SetupWindow()
        {
            buttonKontynuuj.Content = ValidationConfig.ValidateWindowParams.ContinueButtonText;
            var validationViewModel = DataContext as BraneTor.ContextValidation.Controls.ValidationViewModel;
            var thereAreSomeErrorsWithoutWarnings = validationViewModel.ThereAreSomeErrorsWithoutWarnings;

            Boolean canContinueFequest = false;

            // The button shows only if the config allows it and, when non-warning errors exist,
            // continuing despite errors is also allowed. For example, visibility=true with errors
            // present and allow=false gives Collapsed.
            if (ValidationConfig.ValidateWindowParams.ContinueButtonVisibility)
            {
                if (thereAreSomeErrorsWithoutWarnings && !ValidationConfig.ValidateWindowParams.AllowToContinueInPresenceOfErrors)
                    canContinueFequest = false;
                else
                    canContinueFequest = true;
            }

            buttonKontynuuj.Visibility = canContinueFequest ? Visibility.Visible : Visibility.Collapsed;

            if (ValidationConfig.ValidationType == ValidationTypes.VAT_STATUS_VALIDATION)
            {
                Title = ValidationWindowText.Window_Header;
            }
        }

        private void buttonZamknij_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }
        
        private void ValidationView_MoveToControlEvent(object sender, MoveToControlEventArgs e)
        {
            this.FormControlIdToShow = e.ControlId;
            this.PackageFormIdToShow = e.PackageFormId;
            this.Close();
        }

        private void buttonKontynuuj_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult on a window shown with ShowDialog also closes it and makes
            // ShowDialog return true.
            this.DialogResult = true;
        }


    }
}

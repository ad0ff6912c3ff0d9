/*
 * Backs the XML signing window by exposing the file path, a nested certificate list and a sign
 * command to the bound view. The sign command is enabled only when a path is set and a certificate
 * is selected. Running it asks the user to confirm, looks up the selected certificate by
 * thumbprint, and passes the file, the certificate and the size validator to the generator.
 * Property changes inside the certificate list are forwarded as changes of this object, so
 * bindings that go through it refresh. ParentWindow, which the window's constructor sets, is the
 * owner of every dialog shown here.
 */
#region Using Directives

using BraneTorSharedResources.Controls.Certificates;
using Nordazo.WpfCommandsApi;
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Input;
using WPFMessages;
using WPFMessages.Enums;

#endregion

namespace ElectronicFinancialStatements.Signing.Windows
{
    public class SignXmlWindowViewModel : INotifyPropertyChanged
    {
        
        #region Implements INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;


        private void PropertyChangedNotification(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises two notifications: one for the CertificatesCollectionViewModel property, sent
        /// from this object, and one with the child's own property name and the child as sender, so
        /// bindings on either path update.
        /// </summary>
        private void CertificatesCollectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedNotification(this, nameof(this.CertificatesCollectionViewModel));
            PropertyChangedNotification(sender, e.PropertyName);
        }
        
        #endregion
        
        #region Commands

        /// <summary>
        /// Each read of the property builds a new command instance. The command parameter is the
        /// window to close after a successful signing.
        /// </summary>
        public ICommand SignCommand => new GenericRelayCommand<Window>(SignCommand_Executed, SignCommand_CanExecute);

        public ICommand ViewWindowClosingCommand => new RelayCommand(ViewWindowClosing_Executed, ViewWindowClosing_CanExecute);
        #endregion

        #region Properties


        private CertificatesCollectionViewModel _certificatesCollectionViewModel;
        public CertificatesCollectionViewModel CertificatesCollectionViewModel
        {
            get => this._certificatesCollectionViewModel;
            set
            {
                // Detaches from the previous list so that it no longer drives this object's
                // notifications.
                if (this._certificatesCollectionViewModel != null)
                    this._certificatesCollectionViewModel.PropertyChanged -= CertificatesCollectionPropertyChanged;

                this._certificatesCollectionViewModel = value;

                PropertyChangedNotification(this, nameof(this.CertificatesCollectionViewModel));

                if (this._certificatesCollectionViewModel != null)
                {
                    // Removing the handler before adding it keeps exactly one subscription, even
                    // when the same instance is assigned again.
                    this._certificatesCollectionViewModel.PropertyChanged -= CertificatesCollectionPropertyChanged;
                    this._certificatesCollectionViewModel.PropertyChanged += CertificatesCollectionPropertyChanged;
                }
            }
        }

        private string _sourceXmlFilePath;
        public string SourceXmlFilePath
        {
            get => _sourceXmlFilePath;
            set
            {
                // string.Compare returns 0 for two nulls or for equal strings, so assigning the
                // same path again raises no notification. The comparison is case-sensitive.
                if (string.Compare(this._sourceXmlFilePath, value) == 0) return;
                this._sourceXmlFilePath = value;

                PropertyChangedNotification(this, nameof(this.SourceXmlFilePath));
            }
        }

        public Window ParentWindow { get; set; }

        private bool _documentHasBeenSigned;
        public bool DocumentHasBeenSigned
        {
            get => this._documentHasBeenSigned;
            // Only this class can mark the document as signed, and it does so after a successful
            // SignXml call.
            private set
            {
                if (this._documentHasBeenSigned == value) return;
                this._documentHasBeenSigned = value;

                PropertyChangedNotification(this, nameof(DocumentHasBeenSigned));
            }
        }
        #endregion

        #region Fields

        private readonly FinancialStatementAdvancedGenerator _generator;

        private readonly ElectronicFinancialStatements.Helpers.IFinancialStatementFileSizeValidator _financialStatementFileSizeValidator;
        #endregion

        public SignXmlWindowViewModel(
            string sourceXmlFilePath,
            FinancialStatementAdvancedGenerator statementGenerator,
            ElectronicFinancialStatements.Helpers.IFinancialStatementFileSizeValidator financialStatementFileSizeValidator)
        {
            DocumentHasBeenSigned = false;
            this.SourceXmlFilePath = sourceXmlFilePath;
            this._financialStatementFileSizeValidator = financialStatementFileSizeValidator;            
            this._generator = statementGenerator;
            
            // Created last, so the setter subscribes to its changes and raises the first
            // notification for it.
            this.CertificatesCollectionViewModel = new CertificatesCollectionViewModel();
        }

        private void SignCommand_Executed(Window window)
        {
            var result = WPFMessages.Question.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.QuestionDoYouWantToSignXmlFileWithSelectedCertificate(this.CertificatesCollectionViewModel?.SelectedCertificateInformation?.SimpleSubjectName), this.ParentWindow);
            // Any response other than Yes returns without signing.
            if (result.ResponseEnum != ResponseEnum.Yes) return;

            // The same path is passed as both the source and the destination argument. The
            // certificate is looked up again by the selected thumbprint in the current user's
            // personal store.
            var status = this._generator.SignXml(this.SourceXmlFilePath, this.SourceXmlFilePath, this.CertificatesCollectionViewModel.GetCertificate(X509FindType.FindByThumbprint, this.CertificatesCollectionViewModel.SelectedCertificateInformation.Thumbprint, StoreLocation.CurrentUser, StoreName.My), this._financialStatementFileSizeValidator);
            // On success the flag is set before the message is shown and the window is closed. On
            // failure the window stays open and an error with the status message and details is
            // shown.
            if (status.Success)
            {
                DocumentHasBeenSigned = true;

                WPFMessages.Information.Show(status.Message, this.ParentWindow);

                window?.Close();
            }
            else
            {
                WPFMessages.Error.Show(status.Message, status.Details, this.ParentWindow);
            }
        }

        /// <summary>
        /// Enabled only when the path is not blank and a certificate is selected. For example, a
        /// path made only of spaces returns false.
        /// </summary>
        private bool SignCommand_CanExecute(object param)
        {
            string sourceXmlFilePath = this.SourceXmlFilePath;
            if (String.IsNullOrWhiteSpace(sourceXmlFilePath)) return false;

            bool hasCertificates = this.CertificatesCollectionViewModel?.SelectedCertificateInformation != null;
            return hasCertificates;
        }

        /// <summary>
        /// Returns true for any parameter, so this command never blocks closing.
        /// </summary>
        public bool ViewWindowClosing_CanExecute(object param)
        {
            return true;
        }


        private void ViewWindowClosing_Executed(object param)
        {
        }
    }
}

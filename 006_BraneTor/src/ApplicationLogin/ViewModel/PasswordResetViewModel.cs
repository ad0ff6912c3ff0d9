/*
 * Drives a password reset dialog by showing a masked form of the user's email, asking a web
 * service through DataHelper for a reset key, and checking what the user types against that key.
 * Each change to InputedKey reruns the comparison and updates InputedKeyIsValid. Once a key has
 * been sent, a new password window opens modally over the reset window. If that window succeeds,
 * the reset window is flagged as successful and closed. Every property setter raises
 * PropertyChanged so bindings track each change.
 */
using System;
using BazaKontrahentowProject.Entities;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using NHibernate;
using BraneTor.Tools;
using BraneTor.ApplicationLogin.Helpers;
using Nordazo.AktywacjaAplikacji;
using BraneTor.ApplicationLogin.Windows;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public class PasswordResetViewModel : INotifyPropertyChanged
    {
        private readonly Window _passwordResetWindow;
        private User _user;
        private string _userMaskedEmail;

        public PasswordResetViewModel(User user, Window passwordResetWindow)
        {
            _passwordResetWindow = passwordResetWindow;
            User = user;
            PrepareMaskedEmailAddress();
        }

        private void PrepareMaskedEmailAddress() 
        {
            string emailAddr = string.Empty;
            if (User != null && !string.IsNullOrEmpty(User.EmailEncrypted))
            {
                emailAddr = User.EmailEncrypted;
            }

            if (!string.IsNullOrEmpty(emailAddr))
            {
                UserMaskedEmail = string.Format("{0}...{1}", emailAddr[0], emailAddr.Substring(emailAddr.IndexOf('@') - 1));
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event raiser
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #region Properties

        /// <summary>
        /// Login user
        /// </summary>
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged("User");
            }
        }

        public string UserMaskedEmail
        {
            get { return _userMaskedEmail; }
            set
            {
                _userMaskedEmail = value;
                RaisePropertyChanged("UserMaskedEmail");
            }
        }

        private string _generatedKey;

        public string GeneratedKey
        {
            get { return _generatedKey; }
            set { _generatedKey = value; RaisePropertyChanged("GeneratedKey"); }
        }

        private string _inputedKey;

        public string InputedKey
        {
            get { return _inputedKey; }
            // Validation runs on every assignment, so InputedKeyIsValid follows the typed text
            // keystroke by keystroke.
            set { _inputedKey = value; RaisePropertyChanged("InputedKey"); KeyValidation(); }
        }

        private bool _inputedKeyIsValid;

        public bool InputedKeyIsValid
        {
            get { return _inputedKeyIsValid; }
            set { _inputedKeyIsValid = value; RaisePropertyChanged("InputedKeyIsValid"); }
        }

        private bool _keyWasSendToUser;
        public bool KeyWasSendToUser
        {
            get { return _keyWasSendToUser; }
            set { _keyWasSendToUser = value; RaisePropertyChanged("KeyWasSendToUser"); }
        }

        #endregion

        private void KeyValidation()
        {
            // string.Compare here is case-sensitive and culture-aware, and a result of 0 means the
            // two strings are equal.
            this.InputedKeyIsValid = string.Compare(GeneratedKey, InputedKey) == 0;
        }

        /// <summary>
        /// Generate password reset key
        /// </summary>
        public ICommand GenerateKeyCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand, and its can-execute
                // predicate always returns true.
                return new RelayCommand(
                    param =>
                    {
                        GenerateKey();
                    },
                    param => true);
            }
        }

        private void GenerateKey()
        {
            string passResetKey = string.Empty;
            // Sends the user's email to the service; passResetKey receives the key the service
            // reports.
            StatusOperacji.Status status = DataHelper.GenerateKeyFromWebService(User.EmailEncrypted, out passResetKey);
            
            if (!status.Success)
            {
                // On failure the error dialog is owned by the reset window, and the existing key
                // and flags are left as they were.
                WPFMessages.Error.Show(status.Message, status.Details, _passwordResetWindow);                                
            }
            else 
            {            
                // Clearing the typed key reruns validation against the previous key. Setting
                // GeneratedKey afterwards does not revalidate, so validity is refreshed only when
                // the user types again.
                InputedKey = string.Empty;
                GeneratedKey = passResetKey;
                this.KeyWasSendToUser = true;
            }

        }

        /// <summary>
        /// Zamyka okno bez zamieniania hasła
        /// </summary>
        public ICommand PasswordResetCancel
        {
            get
            {
                return new RelayCommand(
                    param =>
                    {
                        _passwordResetWindow.Close();
                    },
                    param => true);
            }
        }

        /// <summary>
        /// Otwiera okno do wpisania nowego hasła
        /// </summary>
        public ICommand PasswordResetShowWindowWithNewPassword
        {
            get
            {
                return new RelayCommand(
                    param =>
                    {
                        ShowWindowWithNewPassword();
                    },
                    param => true);
            }
        }

        private void ShowWindowWithNewPassword()
        {
            // Zmiana hasła po sprawdzeniu klucza
            var newPassWindow = new WindowNewPassword(User, true);
            // Owner ties the modal dialog to the reset window. ShowDialog blocks until the dialog
            // closes, so ActionSuccess is read only after the user finishes.
            newPassWindow.Owner = this._passwordResetWindow;            
            newPassWindow.ShowDialog();

            // Only a successful password change marks the reset window as successful and closes
            // it. Otherwise the reset window stays open.
            if (newPassWindow.ActionSuccess)
            {
                (this._passwordResetWindow as WindowPasswordReset).ActionSuccess = true; 
                _passwordResetWindow.Close();
            }
        }
    }
}

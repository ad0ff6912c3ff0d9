/*
 * View model for a window where a user enters an email address twice. On construction it asks the
 * account manager whether other admins already have an email, and makes the address required only
 * when none do. If that check fails, it shows an error and marks the view model, so the window
 * closes as soon as it loads. Save validates both fields and, on success, flags the owning window
 * and closes it. Cancel closes it without that flag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BraneTor.ApplicationLogin.Texts;
using BraneTor.Narzedziowe;
using ExceptionExtensionProject;
using BraneTor.Tools;
using BazaKontrahentowProject.Entities;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public class NewEmailViewModel : BaseViewModel
    {
        private readonly User _users;
        private readonly Window _owner;

        /// <summary>
        /// Set only by SetEmailRequiredInfo and read once, when the window loads.
        /// </summary>
        private bool _thereWasError;

        public NewEmailViewModel(User user, Window owner)
        {
            _users = user;
            _owner = owner;
            // Runs before the window is shown, so EmailIsRequired is known before any validation.
            SetEmailRequiredInfo();
        }

        public bool ThereWasError
        {
            get { return _thereWasError; }
            set { _thereWasError = value; }
        }

        public ICommand NewEmailCancelCommand
        {
            // Each getter builds a new RelayCommand, and every one of these commands can always
            // execute.
            get { return new RelayCommand(NewEmailCancelMethod, param => true); }
        }

        public ICommand NewEmailSaveCommand
        {
            get { return new RelayCommand(NewEmailSaveMethod, param => true); }
        }

        public ICommand NewEmailLoadedCommand
        {
            get { return new RelayCommand(NewEmailLoadedMethod, param => true); }
        }

        public ICommand EmailPreventPasteCommand
        {
            get { return new RelayCommand(EmailPreventPasteMethod, param => true); }
        }


        private void NewEmailLoadedMethod(object obj)
        {
            // The failed check from the constructor is acted on here, so the window closes right
            // after it loads.
            if (ThereWasError)
                _owner.Close();
        }

        private void NewEmailCancelMethod(object obj)
        {
            // ActionSuccess is left unset, so the owner sees no success.
            _owner.Close();
        }

        private void NewEmailSaveMethod(object obj)
        {
            Save();
        }

        private void EmailPreventPasteMethod(object obj)
        {
            // Ctrl+V is bound here only to swallow the paste: the repeated address must be typed.
        }

        private StatusOperacji.Status GetStatusOperation()
        {
            // Starts as failure; only the three success branches below set it to true.
            var status = new StatusOperacji.Status(false);
            try
            {
                if (!string.IsNullOrEmpty(Email))
                {
                    if (FormatValidator.EmailIsValid(Email))
                        if (string.IsNullOrEmpty(EmailRepeat))
                            ErrorMessage = LoginTextsErrors.EmailRepeatEmpty;
                        else if (string.Compare(Email, EmailRepeat) == 0)
                            status.Success = true;
                        else
                            ErrorMessage = LoginTextsErrors.EmailsNotTheSame;
                    else
                        ErrorMessage = LoginTextsErrors.EmailWrongFormat;
                }
                else if(EmailIsRequired)
                    ErrorMessage = LoginTextsErrors.EmailEmpty;
                else
                    status.Success = true;
                    
            }
            catch (Exception e)
            {
                // Exceptions end in a failed status, so Save does nothing more.
                WPFMessages.Error.Show(Texts.LoginTextsGeneral.Error, e.ErrorInfo(), _owner);
                status.Success = false;
            }
            return status;
        }

        private void SetEmailRequiredInfo()
        {
            try
            {
                bool otherAdminsWithEmail;
                // When the call fails, EmailIsRequired keeps its previous value.
                var status = AccountManager.Instance.ThereAreOtherAdminsWithEmail(_users, out otherAdminsWithEmail);
                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, _owner);
                    ThereWasError = true;
                }
                else
                    EmailIsRequired = !otherAdminsWithEmail;
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(Texts.LoginTextsGeneral.Error, e.ErrorInfo(), _owner);
                ThereWasError = true;
            }
        }

        private void Save()
        {
            var operation = GetStatusOperation();

            // On failure ErrorMessage has been set and the window stays open for correction.
            if (!operation.Success)
                return;

            ((Windows.WindowNewEmail)_owner).ActionSuccess = true;
            // ActionSuccess is set before Close so the caller can read it after the window closes.
            _owner.Close();
        }
    }
}

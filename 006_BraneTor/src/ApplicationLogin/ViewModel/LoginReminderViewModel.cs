/*
 * View model for a login reminder window. The user enters an e-mail address, and the send command
 * looks up the user accounts registered under it and passes their user names to a sender for that
 * address. The outcome is shown through bound boolean flags. Database errors, sending errors and
 * exceptions appear as error dialogs owned by the window, and the cancel command closes that
 * window.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.ApplicationLogin.Helpers;
using BraneTor.Tools;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public class LoginReminderViewModel : BaseViewModel
    {
        #region Constructor

        /// <summary>
        /// The window is kept so the cancel command can close it and error dialogs can use it as
        /// their owner.
        /// </summary>
        public LoginReminderViewModel(Window window)
        {
            _window = window;
        }

        #endregion Constructor

        #region Private Members

        private readonly Window _window;

        #endregion Private Members

        #region Public Accessors

        public string InputedEmail
        {
            get
            {
                return _inputedEmail;
            }
            set
            {
                _inputedEmail = value;

                RaisePropertyChanged("InputedEmail");
            }
        }

        /// <summary>
        /// Set to true as soon as a send is attempted, even for an empty address, and never reset
        /// here.
        /// </summary>
        public bool SendingExecuted
        {
            get { return _sendingExecuted; }
            set
            {
                _sendingExecuted = value;

                RaisePropertyChanged("SendingExecuted");
            }
        }

        /// <summary>
        /// After a lookup that succeeds, exactly one of this flag and UserNameNotFound is true;
        /// error paths leave both as they were.
        /// </summary>
        public bool UserNameWasSendToUser
        {
            get
            {
                return _userNameWasSendToUser;
            }
            set
            {
                _userNameWasSendToUser = value;

                RaisePropertyChanged("UserNameWasSendToUser");
            }
        }

        public bool UserNameNotFound
        {
            get
            {
                return _userNameNotFound;
            }
            set
            {
                _userNameNotFound = value;

                RaisePropertyChanged("UserNameNotFound");
            }
        }

        #endregion Public Accessors

        #region Command

        /// <summary>
        /// A new RelayCommand is built on every read, and its can-execute predicate always returns
        /// true, so the command is never disabled.
        /// </summary>
        public ICommand LoginReminderCancelCommand
        {
            get { return new RelayCommand(CancelExecute, param => true); }
        }

        public ICommand LoginSendCommand
        {
            get
            {
                return new RelayCommand(SendExecute, param => true);
            }
        }

        #endregion Command

        #region Event Handling

        public void LoginSend()
        {
            try
            {
                SendingExecuted = true;

                // Trimming is null-safe, and a blank or whitespace-only entry becomes empty, so
                // the whole lookup is skipped without any message.
                string email = InputedEmail?.Trim();

                List<User> users;

                if (!string.IsNullOrEmpty(email))
                {
                    Status DbStatus = BazaKontrahentowProject.Entities.Helpers.UsersHelper.UsersGetByEmail(email, out users);

                    if (DbStatus.Success)
                    {
                        // A null or empty list counts as "not found" rather than as an error.
                        if (users != null && users.Any())
                        {
                            List<string> userNames = new List<string>();

                            foreach (User user in users)
                            {
                                userNames.Add(user.UserName);
                            }

                            Status SendingStatus = DataHelper.SendUsersNames(userNames, email);

                            if (SendingStatus.Success)
                            {
                                UserNameWasSendToUser = true;

                                UserNameNotFound = false;
                            }
                            else
                            {
                                // A failed send leaves both result flags unchanged, so an earlier
                                // outcome may still be displayed.
                                WPFMessages.Error.Show(SendingStatus.Message, SendingStatus.Details, _window);
                            }
                        }
                        else
                        {
                            UserNameNotFound = true;

                            UserNameWasSendToUser = false;
                        }
                    }
                    else
                    {
                        WPFMessages.Error.Show(DbStatus.Message, DbStatus.Details, _window);
                    }
                }
            }

            catch (Exception ex)
            {
                // Catches exceptions from both the lookup and the sending, showing a fixed message
                // with details from ErrorInfo.
                WPFMessages.Error.Show("Wystąpił błąd podczas wysyłania przypomnienia loginu.", ex.ErrorInfo(), _window);
            }
        }

        #endregion Event Handling

        #region Private Members

        private string _inputedEmail;

        #endregion Private Members

        private bool _sendingExecuted;

        private bool _userNameWasSendToUser;

        private bool _userNameNotFound;

        private void CancelExecute(object e)
        {
            _window.Close();
        }

        private void SendExecute(object e)
        {
            LoginSend();
        }
    }
}

/*
 * Drives a new-password dialog. The save command checks the password format and the repeated
 * entry. It then either writes the password to the user through an NHibernate transaction, or,
 * when saving is off, only flags success on the window so the caller can use the entered password.
 * Cancel closes the window without setting that flag. Validation and save errors appear in
 * messages owned by the same window.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BraneTor.ApplicationLogin.Texts;
using BraneTor.ApplicationLogin.Windows;
using BraneTor.Narzedziowe;
using BraneTor.Tools;
using ExceptionExtensionProject;
using NHibernate;
using WPFMessages;

namespace BraneTor.ApplicationLogin.ViewModel
{
	public class NewPasswordViewModel : BaseViewModel
	{

		public ICommand NewPasswordCancelCommand
		{
			get
			{
				// Each read builds a new RelayCommand that is always enabled.
				return new RelayCommand(OnNewPasswordCancelCommand, delegate (object param) { return true; });
			}
		}

		private readonly User _user;
		private readonly Window _mainWindow;
		/// <summary>
		/// Decides whether save persists the password or only reports success to the caller.
		/// </summary>
		private readonly bool _saveToDatabase;

		public NewPasswordViewModel(User user, Window mainWindow, bool saveToDatabase)
		{
			_user = user;
			_mainWindow = mainWindow;
			_saveToDatabase = saveToDatabase;
		}

		private static void CloseWindow(Window window)
		{
			window.Close();
		}

		/// <summary>
		/// Anulowanie zmiany hasła
		/// </summary>
		private void OnNewPasswordCancelCommand(object e)
		{
			CloseWindow(_mainWindow);
		}

		public ICommand NewPasswordSaveCommand
		{
			get
			{
				return new RelayCommand(OnNewPasswordSaveCommand, delegate(object param) { return true; });
			}
		}


		private void OnNewPasswordSaveCommand(object e)
		{
			// On failure the window stays open and ErrorMessage holds the reason for the view.
			if (!Validate().Success)
				return;

			// DataSave sets ActionSuccess and closes the window itself, but only after a
			// successful commit.
			if (_saveToDatabase)
			{
				DataSave();
				return;
			}

			((WindowNewPassword) _mainWindow).ActionSuccess = true;

			CloseWindow(_mainWindow);
		}

		private StatusOperacji.Status Validate()
		{
			var status = new StatusOperacji.Status(false);

			try
			{
				if (!FormatValidator.PasswordValidate(Password).Success)
				{
					ErrorMessage = FormatValidator.PasswordValidate(Password).Message;
					return status;
				}

				// An empty repeat field is reported without comparing; String.Compare here is
				// case-sensitive, so "abc" and "ABC" count as different.
				if (!String.IsNullOrEmpty(PasswordRepeated))
				{
					if (String.Compare(Password, PasswordRepeated) != 0)
					{
						ErrorMessage = LoginTextsErrors.PasswordsNotTheSame;
						return status;
					}

					// A previous error is cleared only when both checks pass.
					ErrorMessage = String.Empty;
				}
				else
				{
					ErrorMessage = LoginTextsErrors.RepeatedPasswordEmpty;
					return status;
				}
			}
			catch (Exception ex)
			{
				Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.NewPasswordValidationError, ExceptionExtension.ErrorInfo(ex), _mainWindow);
				status.Success = false;
				return status;
			}

			status.Success = true;
			return status;
		}

		private void DataSave()
		{
			var status = new StatusOperacji.Status(false);

			// The value is set on the entity before the session opens, so _user keeps it even if
			// the update fails.
			_user.PasswordEncoded = Password;

			try
			{
				using (var session = NHibernateSessionManager.Instance.GetSession())
				{
					using (var t = session.BeginTransaction())
					{
						session.Update(_user);

						t.Commit();
						status.Success = true;
					}
				}
			}
			catch (StaleObjectStateException solException)
			{
				// On a concurrency conflict, the conflicting entity's identifier is checked. Both
				// branches leave status false, so the window stays open.
				var status2 = User.CheckIfEntityExist((int)solException.Identifier);

				if (!status2.Success)
				{
					Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.DataSave + status2.Message, _mainWindow);
					return;
				}

				Information.Show(BazaKontrahentowProject.Teksty.Informacje.Users.UserDeleteOldData ?? String.Empty, _mainWindow);
			}
			catch (Exception ex)
			{
				// GetBaseException reaches the innermost cause, so a socket failure wrapped by
				// NHibernate is reported as a connection error.
				var ex2 = ex.GetBaseException();
				if (ex2 is SocketException)
				{
					Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, ex2.Message, _mainWindow);
				}				
				else
				{
					Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.DataSave, ExceptionExtension.ErrorInfo(ex), _mainWindow);
				}
			}

			// Any caught exception leaves status false, so no confirmation is shown and the window
			// stays open.
			if (!status.Success)
				return;

			Information.Show(BazaKontrahentowProject.Teksty.Informacje.Users.UserPasswordChanged(_user.UserName), _mainWindow);

			((WindowNewPassword) _mainWindow).ActionSuccess = true;

			_mainWindow.Close();
		}
	}
}

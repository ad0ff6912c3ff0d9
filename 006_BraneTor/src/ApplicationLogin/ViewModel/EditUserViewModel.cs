/*
 * A view model for a window that edits one user. UserSetData loads the User and records its
 * original name, email, mode and whether it is the logged-in user. Commands bound to the view mark
 * changes or open dialogs for a new password or email. UpdateUser validates the data, applies the
 * account-type rules and then saves through an NHibernate session. SetMainViewModel must be called
 * before any command that shows a message or closes the window, since these go through
 * MainViewModel. If the save hits a version conflict, the user is asked whether to retry with the
 * version currently in the database.
 */
namespace BraneTor.ApplicationLogin.ViewModel
{
	using BazaKontrahentowProject;
	using BazaKontrahentowProject.Enums;
	using BazaKontrahentowProject.Teksty;
	using ExceptionExtensionProject;
	using BraneTor.ApplicationLogin.Interfaces;
	using BraneTor.ApplicationLogin.Texts;
	using BraneTor.ApplicationLogin.Windows;
	using BraneTor.Tools;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Sockets;
	using System.Windows.Input;
	using WpfHelper;
	using WPFMessages;
	using WPFMessages.Entities;
	using WPFMessages.Enums;
	using BazaKontrahentowProject.Entities;
	using BazaKontrahentowProject.Entities.Helpers;
	using BraneTor.ApplicationLogin.Enums;
	using NHibernate;

	public class EditUserViewModel : BaseViewModel, ISetMainViewModel
	{
		#region Private fields

		private WindowMode _windowMode;

		private int _rowAccountTypeHeight;
		private bool _canEditAccountType;

		/// <summary>
		/// Original name and email, compared in IsUserDataSuitable so that an unchanged value skips
		/// its uniqueness lookup.
		/// </summary>
		private string _userNameBeforeEdit;
        private string _emailBeforeEdit;

		private bool _thereWasChanges;

		private User _userForEditing;

		/// <summary>
		/// Set from editingCurrentUser. Only when it is true does switching to administrator ask
		/// for confirmation and request an application restart on close.
		/// </summary>
		private bool _isEditingCurrentUser;

		#endregion Private fields

		#region Public properties

		public int RowAccountTypeHeight
		{
			set
			{
				_rowAccountTypeHeight = value;
				RaisePropertyChanged(nameof(RowAccountTypeHeight));
			}
			get { return _rowAccountTypeHeight; }
		}

		public bool CanEditAccountType
		{
			set
			{
				_canEditAccountType = value;

				// Setting this also sets the row height to 40 or 0, so the account type row
				// collapses when it cannot be edited.
				RowAccountTypeHeight = value == true ? 40 : 0;

				RaisePropertyChanged(nameof(CanEditAccountType));
			}
			get { return _canEditAccountType; }
		}

		public bool ThereWasChanges
		{
			set
			{
				_thereWasChanges = value;

				RaisePropertyChanged(nameof(ThereWasChanges));
			}
			get { return _thereWasChanges; }
		}

		public User UserForEditing
		{
			set
			{
				_userForEditing = value;

				RaisePropertyChanged(nameof(UserForEditing));
			}
			get { return _userForEditing; }
		}

		#endregion Public properties

		#region Commands

		/// <summary>
		/// Each get builds a new RelayCommand, and the second lambda always returns true, so every
		/// command here is always enabled.
		/// </summary>
		public ICommand ControlLoadedCommand
		{
			get { return new RelayCommand(param => ControlLoaded(), param => { return true; }); }
		}

		public ICommand PasswordResetCommand
		{
			get { return new RelayCommand(param => PasswordReset(), param => { return true; }); }
		}

		public ICommand EmailResetCommand
		{
			get { return new RelayCommand(param => EmailReset(), param => { return true; }); }
		}

		public ICommand UserUpdateCommand
		{
			get { return new RelayCommand(param => UpdateUser(), param => { return true; }); }
		}

		/// <summary>
		/// Both change commands only set ThereWasChanges; nothing is validated or saved until
		/// UserUpdateCommand.
		/// </summary>
		public ICommand TextBoxUserNameTextChangedCommand
		{
			get { return new RelayCommand(param => ThereWasChanges = true, param => { return true; }); }
		}

		public ICommand CombobBoxUserTypeSelectionChangedCommand
		{
			get { return new RelayCommand(param => ThereWasChanges = true, param => { return true; }); }
		}

		#endregion Commands

		#region Command methods

		private void ControlLoaded()
		{
			try
			{
				string helpKeyword = null;

				// Admin edit mode selects the User_Edition help topic; any other mode selects
				// User_Profile. Any exception, including a null MainViewModel, is swallowed.
				if (_windowMode == WindowMode.EDIT_USER_AS_ADMIN)
				{
					helpKeyword = MainWindowHelpConstants.User_Edition;
				}
				else
				{
					helpKeyword = MainWindowHelpConstants.User_Profile;
				}

				global::WpfHelper.WpfHelper.SetHelpKeyword(MainViewModel.GetWindow(), helpKeyword);
			}
			catch { }
		}

		private void UpdateUser()
		{
			// Order is field validation, then the account-type check, then the save. Each early
			// return leaves the window open with the entity unsaved.
			StatusOperacji.Status status = IsUserDataSuitable();

			if (status.Success == false)
			{
				return;
			}

			bool wantToSaveAfterConfirmation = false;

			status = CheckIfUserSettingsAvailableToChange(out wantToSaveAfterConfirmation);

			if (status.Success == false)
			{
				return;
			}

			// The chosen AccountType is written back as its enum name, the same form that
			// Enum.Parse reads in UserSetData.
			UserForEditing.AccountTypeEncrypted = AccountType.ToString();

			try
			{
				using (ISession session = NHibernateSessionManager.Instance.GetSession())
				using (ITransaction transaction = session.BeginTransaction())
				{
					if (UserForEditing != null)
					{
						session.SaveOrUpdate(UserForEditing);
						transaction.Commit();
					}
				}
			}
			catch (StaleObjectStateException)
			{
				// A stale state means the stored row changed or vanished since it was loaded. A
				// missing row is reported as deleted. Otherwise the user is asked to overwrite,
				// and a Yes retries with the database version.
				status = User.CheckIfEntityExist(UserForEditing.Id);

				if (status.Success == false)
				{
					WPFMessages.Error.Show(string.Concat(BazaKontrahentowProject.Teksty.Bledy.Users.UserDelete, " Zrób ponownie eksport do firmy."), MainViewModel.GetWindow());
				}
				else
				{
					status = GetUpdateConfirmation();

					if (status.Success == true)
					{
						status = SaveUserWithCurrentVersion();

						if (status.Success == false)
						{
							WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.DataSave, status.Message, MainViewModel.GetWindow());
						}
					}
				}
			}
			catch (Exception e)
			{
				// status can still hold success from the earlier checks, so it is forced to false
				// to skip the success message and the close.
				status.Success = false;

				Exception exe = e.GetBaseException();

				// GetBaseException reaches the innermost exception, so a socket error wrapped by
				// NHibernate still shows as a connection error.
				if (exe is SocketException)
				{
					WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, exe.Message, MainViewModel.GetWindow());
				}
				else
				{
					WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.DataSave, ExceptionExtension.ErrorInfo(e), MainViewModel.GetWindow());
				}
			}

			if (status.Success == false)
			{
				return;
			}

			WPFMessages.Information.Show(LoginTextsInformations.UserDataSaved, MainViewModel.GetWindow());

			// restartApplication is true only when the current user confirmed switching their own
			// account to administrator.
			MainViewModel.CloseWindow(actionSuccesfull: true, loggedUser: UserForEditing, restartApplication: wantToSaveAfterConfirmation);
		}

		private StatusOperacji.Status SaveUserWithCurrentVersion()
		{
			StatusOperacji.Status status = new StatusOperacji.Status(success: true);

			// Kept so that a failed retry restores the entity's loaded version instead of leaving
			// the database version on it.
			int versionBeforeSave = UserForEditing.Version;

			// Returns 0 if the lookup fails, and that 0 is then written into the entity below.
			int currentVersion = GetCurrentUserVersion();

			try
			{
				using (ISession session = NHibernateSessionManager.Instance.GetSession())
				using (ITransaction transaction = session.BeginTransaction())
				{
					// Copying the database version makes NHibernate's version check match, so this
					// save overwrites the other change. For example, an entity loaded at 3 while
					// the row is at 4 is saved as 4.
					UserForEditing.Version = currentVersion;

					session.SaveOrUpdate(UserForEditing);
					transaction.Commit();
				}
			}
			catch (Exception e)
			{
				status.Success = false;

				status.Message = e.Message;

				UserForEditing.Version = versionBeforeSave;
			}

			return status;
		}

		private int GetCurrentUserVersion()
		{
			int version = 0;

			try
			{
				using (ISession session = NHibernateSessionManager.Instance.GetSession())
				using (ITransaction transaction = session.BeginTransaction())
				{
					// The transaction is only used for a read and is never committed.
					version = User.GetUserById(UserForEditing.Id, session).Version;
				}
			}
			catch { }

			return version;
		}

		private StatusOperacji.Status GetUpdateConfirmation()
		{
			// Starts as failure, so any answer other than Yes declines the overwrite.
			StatusOperacji.Status status = new StatusOperacji.Status(success: false);

			Response response = Question.Show(BazaKontrahentowProject.Teksty.Pytania.Users.SavingDataWasChanged, MainViewModel.GetWindow());

			if (response.ResponseEnum != ResponseEnum.Yes)
			{
				return status;
			}
			else
			{
				status.Success = true;

				return status;
			}
		}

		private StatusOperacji.Status CheckIfUserSettingsAvailableToChange(out bool wantToSaveAfterConfirmation)
		{
			wantToSaveAfterConfirmation = false;

			StatusOperacji.Status status = new StatusOperacji.Status(success: true);

			try
			{
				// Only a change to ADMINISTRATOR is checked; every other account-type change
				// passes through.
				if (AccountType != UserForEditing.AccountTypeEnum && AccountType == AccountType.ADMINISTRATOR)
				{
					bool thereAreOtherAdminsWithEmail = false;

					status = AccountManager.Instance.ThereAreOtherAdminsWithEmail(UserForEditing, out thereAreOtherAdminsWithEmail);

					if (status.Success == false)
					{
						WPFMessages.Error.Show(status.Message, status.Details, MainViewModel.GetWindow());

						return status;
					}

					// If the lookup reports no other administrators with this user's email, the
					// change is refused with an information message rather than an error.
					if (thereAreOtherAdminsWithEmail == false)
					{
						status.Success = false;

						WPFMessages.Information.Show(BazaKontrahentowProject.Teksty.Bledy.Users.UserCantChangeAdminType, MainViewModel.GetWindow());

						return status;
					}

					if (_isEditingCurrentUser == true)
					{
						Response response = WPFMessages.Question.Show(LoginTextsInformations.SetAdminTypeForUser, MainViewModel.GetWindow());

						// OK and Yes both count as consent.
						if (response.ResponseEnum == ResponseEnum.OK || response.ResponseEnum == ResponseEnum.Yes)
						{
							wantToSaveAfterConfirmation = true;
						}
						else
						{
							status.Success = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				status.Success = false;

				WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.DataSave, ExceptionExtension.ErrorInfo(e), MainViewModel.GetWindow());
			}

			return status;
		}

		private StatusOperacji.Status IsUserDataSuitable()
		{
			StatusOperacji.Status status = new StatusOperacji.Status(success: true);

			try
			{
				// Data problems go to ErrorMessage, while lookup or connection failures open an
				// error dialog.
				if (string.IsNullOrEmpty(UserForEditing.UserName))
				{
					ErrorMessage = LoginTextsErrors.UserNameEmpty;

					status.Success = false;

					return status;
				}

				// string.Compare is case-sensitive, so a change in letter case alone also triggers
				// the existence lookup.
				if (string.Compare(_userNameBeforeEdit, UserForEditing.UserName) != 0)
				{
					bool userExist = false;

					status = UsersHelper.UserExist(UserForEditing.UserName, out userExist);

					if (status.Success == false)
					{
						WPFMessages.Error.Show(status.Message, status.Details, MainViewModel.GetWindow());

						return status;
					}

					if (userExist == true)
					{
						ErrorMessage = LoginTextsErrors.UserAlreadyExist(UserForEditing.UserName);

						status.Success = false;

						return status;
					}
				}

				// An empty email skips the check. A changed email is rejected if any user already
				// has it.
				if (string.IsNullOrEmpty(UserForEditing.EmailEncrypted) == false && string.Compare(_emailBeforeEdit, UserForEditing.EmailEncrypted) != 0)
				{
					List<User> usersWithEmailAddress = null;

					status = UsersHelper.UsersGetByEmail(UserForEditing.EmailEncrypted, out usersWithEmailAddress);

					if (status.Success == false)
					{
						WPFMessages.Error.Show(status.Message, status.Details, MainViewModel.GetWindow());

						return status;
					}

					// A null list is treated as no matches.
					if (usersWithEmailAddress != null && usersWithEmailAddress.Any())
					{
						ErrorMessage = LoginTextsErrors.UserWithEmailAlreadyExist;

						status.Success = false;

						return status;
					}
				}
			}
			catch (Exception e)
			{
				status.Success = false;

				Exception ex = e.GetBaseException();

				if (ex is SocketException)
				{
					WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, ex.Message, MainViewModel.GetWindow());
				}
				else
				{
					WPFMessages.Error.Show(StatusOperacji.Teksty.Bledy.Generalne.ErrorDB, ExceptionExtension.ErrorInfo(e), MainViewModel.GetWindow());
				}
			}

			return status;
		}

		private void PasswordReset()
		{
			try
			{
				NewPasswordViewModel newPasswordViewModel;

				// The new password is copied only if the dialog reports success and its
				// DataContext is a NewPasswordViewModel. It is stored only on the entity until
				// UpdateUser saves it.
				WindowNewPassword wnp = new WindowNewPassword(UserForEditing, false)
				{
					Owner = MainViewModel.GetWindow()
				};

				wnp.ShowDialog();

				if (wnp.ActionSuccess)
				{
					newPasswordViewModel = wnp.DataContext as NewPasswordViewModel;

					if (newPasswordViewModel != null)
					{
						UserForEditing.PasswordEncoded = newPasswordViewModel.Password;

						ThereWasChanges = true;
					}
				}
			}
			catch (Exception e)
			{
				WPFMessages.Error.Show("Operacja zresetowania hasła nie udała się.", ExceptionExtension.ErrorInfo(e), MainViewModel.GetWindow());
			}
		}

		private void EmailReset()
		{
			try
			{
				// Same pattern as PasswordReset: the email changes on the entity only, and only
				// after a successful dialog.
				WindowNewEmail wnp = new WindowNewEmail(UserForEditing)
				{
					Owner = MainViewModel.GetWindow()
				};

				wnp.ShowDialog();

				if (wnp.ActionSuccess)
				{
					if (wnp.DataContext is NewEmailViewModel newEmailViewModel)
					{
						UserForEditing.EmailEncrypted = newEmailViewModel.Email;

						ThereWasChanges = true;
					}
				}
			}
			catch (Exception e)
			{
				WPFMessages.Error.Show("Operacja zresetowania adresu email nie udała się.", ExceptionExtension.ErrorInfo(e), MainViewModel.GetWindow());
			}
		}

		#endregion Command methods

		#region Setters

		public void SetMainViewModel(IManageViews viewModel)
		{
			MainViewModel = viewModel;
		}

		public void UserSetData(User user, WindowMode windowMode, bool editingCurrentUser)
		{
			// A null user is ignored, leaving any earlier data and mode in place.
			if (user != null)
			{
				UserForEditing = user;

				_windowMode = windowMode;

				_userNameBeforeEdit = user.UserName;
                _emailBeforeEdit = user.EmailEncrypted;

				// Only admin edit mode allows the account type to be changed.
				CanEditAccountType = _windowMode == WindowMode.EDIT_USER_AS_ADMIN;

				// Enum.Parse is case-sensitive and throws if the stored text is not an AccountType
				// member name.
				AccountType = (AccountType)Enum.Parse(typeof(AccountType), user.AccountTypeEncrypted);
				
				_isEditingCurrentUser = editingCurrentUser;
			}
		}

		#endregion Setters

		#region Constructor

		public EditUserViewModel()
		{
		}

		#endregion Constructor
	}
}

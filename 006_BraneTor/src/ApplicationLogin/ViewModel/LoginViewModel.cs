/*
 * Drives a login screen: on load it fills the fields from saved login settings, and on login it
 * looks up the user, checks that both fields are filled, verifies the password, saves or clears
 * the remembered credentials and closes the window with the user. Separate commands open the
 * password reset and login reminder dialogs. The handlers share UserNameEntered, Password,
 * UserCredentialStore and ErrorMessage. Most handlers use MainViewModel for dialog owners or
 * closing, so SetMainViewModel must be called before they run.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.Interfaces;
using BraneTor.ApplicationLogin.Texts;
using BraneTor.ApplicationLogin.Windows;
using BraneTor.Tools;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using WPFMessages;

namespace BraneTor.ApplicationLogin.ViewModel
{
	/// <summary>
	/// Odpowiedzialny za obsługę logowania użytkownika
	/// </summary>
	public class LoginViewModel : BaseViewModel, ISetMainViewModel
	{
		/// <summary>
		/// Nazwa użytkownika.
		/// </summary>
		private string userNameEntered;
		/// <summary>
		/// Nazwa użytkownika przy logowaniu
		/// </summary>
		public string UserNameEntered
		{
			get { return userNameEntered; }
			set
			{
				// Null or empty input is stored as null, and anything else is trimmed: "  ann "
				// becomes "ann", while "   " becomes an empty string rather than null.
				if (String.IsNullOrEmpty(value))
				{
					userNameEntered = null;
				}
				else
				{
					userNameEntered = value.Trim();
				}
				RaisePropertyChanged("UserNameEntered");
			}
		}

		/// <summary>
		/// Informacja o tym, czy dane logowania mają być zapisane do pliku
		/// </summary>
		private bool userCredentialStore = false;
		/// <summary>
		/// Filled from the config on load, and read by LoginDataAccess on write to decide whether
		/// the name and password are kept or cleared.
		/// </summary>
		public bool UserCredentialStore { get { return userCredentialStore; } set { userCredentialStore = value; RaisePropertyChanged(nameof(UserCredentialStore)); } }

		/// <summary>
		/// Obsługa zdarzenia inicjalizacji kontrolki
		/// </summary>
		public ICommand LoginControlLoadedCommand { get { return new RelayCommand((e) => LoginControlLoaded(e), (param) => true); } }

		/// <summary>
		/// Obsługa zdarzenia wciśnięcia przycisku logowania
		/// </summary>
		public ICommand UserLoginCommand { get { return new RelayCommand((e) => UserLoginLogin(e), (param) => true); } }

		/// <summary>
		/// Obsługa zdarzenia wciśnięcia przycisku resetowania hasła
		/// </summary>
		public ICommand PasswordResetCommand { get { return new RelayCommand((e) => PasswordReset(e), (param) => true); } }

		/// <summary>
		/// Obsługa zdarzenia wciśnięcia przycisku przypomnienia loginu
		/// </summary>
		public ICommand LoginRemindCommand { get { return new RelayCommand((e) => LoginRemind(e), (param) => true); } }

		/// <summary>
		/// Sprawdzanie tekstów w polach logowania.
		/// </summary>
		/// <returns>StatusOperacji.</returns>
		protected StatusOperacji.Status FieldsValidateLogin()
		{
			// The status stays false unless both checks pass, and the name is checked first, so
			// only the first missing field's message is shown.
			StatusOperacji.Status Status = new StatusOperacji.Status(false);
			if (String.IsNullOrEmpty(UserNameEntered))
			{
				ErrorMessage = LoginTextsErrors.UserNameEmpty; return Status;
			}
			if (String.IsNullOrEmpty(Password))
			{
				ErrorMessage = LoginTextsErrors.PasswordEmpty; return Status;
			}
			// Clears any message left by an earlier failed attempt.
			ErrorMessage = String.Empty;
			Status.Success = true;
			return Status;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LoginViewModel() { }

		/// <summary>
		/// Odczyt zapisanych danych logowania.
		/// </summary>
		/// <param name="e">Obiekt.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoginControlLoaded(object e) { LoginDataAccess(ConfigAccessMode.READ); }

		/// <summary>
		/// Logowanie użytkownika.
		/// </summary>
		/// <param name="e">Obiekt.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UserLoginLogin(object e) { UserLogin(); }

		/// <summary>
		/// Resetowanie hasła.
		/// </summary>
		/// <param name="e">Obiekt.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PasswordReset(object e)
		{
			StatusOperacji.Status Status;
			try
			{
				User User = null;
				// A failed lookup shows an error with details, while a missing user and a user
				// without an encrypted email both show the same not-found message.
				Status = UsersHelper.UserGetByName(this.UserNameEntered, out User);
				if (!Status.Success) { WPFMessages.Error.Show(Status.Message, Status.Details, MainViewModel.GetWindow()); return; }
				if (User == null) { WPFMessages.Information.Show(LoginTextsErrors.UserNotFound, MainViewModel.GetWindow()); return; }
				if (String.IsNullOrEmpty(User.EmailEncrypted)) { WPFMessages.Information.Show(LoginTextsErrors.UserNotFound, MainViewModel.GetWindow()); return; }
				WindowPasswordReset PasswordResetWindow = new WindowPasswordReset(User);
				PasswordResetWindow.Owner = MainViewModel.GetWindow();
				PasswordResetWindow.ShowDialog();
				// Password is cleared only when the dialog reports success, and a cancelled dialog
				// leaves the field as it was.
				if (!PasswordResetWindow.ActionSuccess)
				{
					return;
				}
				Password = String.Empty;
			}
			catch (Exception ex)
			{
				WPFMessages.Error.Show("Resetowanie hasła - wystąpił problem z resetowaniem hasła.", ex.ErrorInfo(), MainViewModel.GetWindow());
			}
		}

		/// <summary>
		/// Metoda odpowiedzialna za otwarcie okna przypomnienia hasła.
		/// </summary>
		private void LoginRemind(object e)
		{
			try
			{
				WindowLoginReminder w = new WindowLoginReminder();
				w.Owner = MainViewModel.GetWindow();
				w.ShowDialog();
			}
			catch (Exception ex)
			{
				WPFMessages.Error.Show("Problem z programem WPFMessages.Error.exe lub jego uprawnieniami.", ex.ErrorInfo(), MainViewModel.GetWindow());
			}
		}

		/// <summary>
		/// Obsługa zdarzenia UserLogin. Odpowiedzialna na obsługę procesu logowania
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UserLogin()
		{
			try
			{
				Boolean CredentialsFine = false;
				BazaKontrahentowProject.Entities.User User = null;
				StatusOperacji.Status IsSuccess = null;

				//Pobierz użytkownika
				IsSuccess = UsersHelper.UserGetByName(this.UserNameEntered, out User);
				// The user lookup runs before the fields are validated, so a failed lookup shows
				// its error dialog before any empty-field message could appear.
				if (!IsSuccess.Success)
				{
					WPFMessages.Error.Show(IsSuccess.Message, IsSuccess.Details, MainViewModel.GetWindow());
					return;
				}

				// A failed validation has already set ErrorMessage, so it returns without a
				// dialog.
				IsSuccess = FieldsValidateLogin();
				if (!IsSuccess.Success)
				{
					return;
				}

				// Sprawdź login
				IsSuccess = UsersHelper.UserCheckCredentials(User, this.Password, out CredentialsFine);
				// A false status means the check itself could not run, so an error dialog is
				// shown, owned by the application's main window.
				if (!IsSuccess.Success)
				{
					WPFMessages.Error.Show(LoginTextsErrors.LoginFailes, System.Windows.Application.Current.MainWindow);
					return;
				}

				// Wrong credentials only set the inline message, so the user can retry without a
				// dialog.
				if (!CredentialsFine)
				{
					ErrorMessage = LoginTextsErrors.CredentialsFails;
					return;
				}

				// Saving happens only after verification, so credentials that were rejected are
				// never written to the config.
				LoginDataAccess(ConfigAccessMode.WRITE);

				MainViewModel.CloseWindow(true, User, false);
			}
			catch (Exception ex)
			{
				WPFMessages.Error.Show("Logowanie - wystąpił problem z logowaniem.", ex.ErrorInfo(), MainViewModel.GetWindow());
			}
		}

		/// <summary>
		/// Metoda odpowiedzialna za odczyt albo zapisywanie do pliku dancyh logowania.
		/// </summary>
		/// <param name="param">The parameter.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoginDataAccess(ConfigAccessMode param)
		{
			try
			{
				// Without a user configuration instance, both reading and writing do nothing.
				var config = KonfiguracjaUzytkownika.Instancja;
				if (config == null)
				{
					return;
				}

				var loginConfig = config.KonfiguracjaLogowania;
				if (param == ConfigAccessMode.READ)
				{
					// Reading fills the fields only when storing is switched on, and otherwise
					// leaves them untouched.
					if (!loginConfig.UserStoreCredentials)
					{
						return;
					}

					UserCredentialStore = loginConfig.UserStoreCredentials;
					UserNameEntered = loginConfig.UserName;
					Password = loginConfig.PasswordEncrypted;
					return;
				}
				if (param != ConfigAccessMode.WRITE)
				{
					return;
				}
				//Write
				var user = loginConfig.UserName;
				var password = loginConfig.PasswordEncrypted;
				// Nothing is saved when the flag, the name and the password already match the
				// stored values.
				if (loginConfig.UserStoreCredentials == UserCredentialStore && string.Compare(user, UserNameEntered) == 0 && string.Compare(password, Password) == 0)
				{
					return;
				}
				// Nothing is saved when storing is off and no name or password is stored: for
				// example, a flag of false with a null name and a null password skips the write.
				if (!UserCredentialStore && String.IsNullOrEmpty(user) && String.IsNullOrEmpty(password))
				{
					return;
				}

				loginConfig.UserStoreCredentials = UserCredentialStore;
				// Switching storing off sets the stored name and password to null, so unchecking
				// the option removes the saved credentials on the next successful login.
				if (UserCredentialStore)
				{
					loginConfig.UserName = UserNameEntered;
					loginConfig.PasswordEncrypted = Password;
				}
				else
				{
					loginConfig.UserName = null;
					loginConfig.PasswordEncrypted = null;
				}

				// This point is reached only when a setting actually changed.
				config.Zapisz();
			}
			catch (Exception ex)
			{
				WPFMessages.Error.Show("Odczyt danych logowania - wystąpił problem z zapisem danych do lokalizacji.", ex.ErrorInfo(), MainViewModel.GetWindow());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetMainViewModel(IManageViews viewModel)
		{
			// Dialog owners and window closing in the other handlers go through this reference.
			MainViewModel = viewModel;
		}
	}
}

/*
 * Checks at startup whether the database schema version matches the version the application
 * assembly expects, and decides whether startup may go on. DatabaseVersionsUpdateCheck is the
 * entry point. It gets both versions through SettingsHelper.DatabaseVersionsCompare, then does one
 * of four things: stamps the version silently, flags the configuration for an update, opens the
 * interactive upgrade dialog through DatabaseVersionUpdate and PerformUpgrade, or shows a modal
 * message window. Each result comes back as a Status plus a canContinue flag the caller must
 * check. All dialogs are owned by the shared parent window, which also receives the restart flag
 * and configuration requests.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BraneTor.Podmioty.Windows;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using StatusOperacji;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Entities.Helpers;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using BraneTor.Okna;

namespace BraneTor.DatabaseUpdater
{
	/// <summary>
	/// Both version getters are created in the constructor from the supplied configuration, so
	/// every comparison reads the database that configuration points to.
	/// </summary>
	public class DatabaseUpdater : IDatabaseUpdater, IDatabaseUpdateChecker
	{
		private readonly KonfiguracjaBazyDanych _databaseConfiguration;
		private readonly OknoGlowneAplikacja _parentWindow;
		private readonly AktywacjaAplikacjiInfo _aktywacjaAplikacjiInfo;

		/// <summary>
		/// Holds the version read from the database after a successful comparison, and is replaced
		/// with the assembly version when a fresh database is initialised.
		/// </summary>
		public Version DatabaseVersion { get; private set; }

		private readonly IDatabaseVersionFromAssemblyGetter _databaseVersionFromAssemblyGetter;
		private readonly IDatabaseVersionFromDatabaseGetter _databaseVersionFromDatabaseGetter;

		public DatabaseUpdater(KonfiguracjaBazyDanych databaseConfiguration, OknoGlowneAplikacja parentWindow, AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo)
		{
			_databaseConfiguration = databaseConfiguration;
			_parentWindow = parentWindow;
			_databaseVersionFromAssemblyGetter = new DatabaseVersionFromAssemblyGetter();
			_databaseVersionFromDatabaseGetter = new DatabaseVersionFromDatabaseGetter(_databaseConfiguration);
			_aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
		}

		/// <summary>
		/// canContinue starts true and is cleared only by the configuration check, the interactive
		/// upgrade or the missing-version case. Any exception is caught and returned as a failed
		/// Status whose Details is the exception message.
		/// </summary>
		public Status DatabaseVersionsUpdateCheck(out bool canContinue)
		{
			Status toReturn = new Status(true);
			canContinue = true;

			try
			{
				DatabaseVersionDifference databaseVersionDifference;
				Version databaseVersionFromMuncipleDll;
				Version databaseVersionFromDatabase;
				bool runDatabaseUpdateInNewThread;

				Status tryCompareDbVersions = SettingsHelper.DatabaseVersionsCompare(_databaseVersionFromAssemblyGetter, _databaseVersionFromDatabaseGetter, out databaseVersionDifference, out databaseVersionFromMuncipleDll, out databaseVersionFromDatabase, out runDatabaseUpdateInNewThread);

				if (tryCompareDbVersions.Success)
				{
					// Starts as the comparison status, which is successful here, so it fails only
					// when a branch replaces it with a failing update result.
					Status databaseVersionUpdateStatus = tryCompareDbVersions;
					DatabaseVersion = databaseVersionFromDatabase;

					switch (databaseVersionDifference)
					{
						case DatabaseVersionDifference.SAME:
							// Equal versions that also equal InitialDatabaseVersion are treated as
							// a fresh database. For example, if both are the initial version, the
							// Firebird configuration is checked first and then a silent update to
							// the initial version runs.
							if (databaseVersionFromMuncipleDll.CompareTo(SettingsHelper.InitialDatabaseVersion) == 0)
							{
								// The local Firebird configuration file is checked only for
								// non-remote databases, because a remote server keeps its own
								// configuration.
								if (_databaseConfiguration.DatabaseType != DatabaseTypes.REMOTE_SERVER_DB)
								{
									Status configurationStatus = FirebirdConfigurationChecker.CheckConfiguration();
									if (!configurationStatus.Success)
									{
										canContinue = false;
										toReturn.Success = false;
										toReturn.Message = "Nie można wykonać analizy ani tym bardziej aktualizacji bazy, gdyż " +
											"plik firebird.conf uczestniczący w realizacji tego zajęcia musi być " +
											"lokalizowany w definiowanym przez nas format \\programdata\\nordazo\\";
										toReturn.Details = configurationStatus.Message;
									}
								}

								// At this point canContinue is false only if the configuration
								// check above failed, in which case no silent update is attempted.
								if (canContinue)
								{
									_databaseConfiguration.DatabaseVersion = databaseVersionFromMuncipleDll;
									DatabaseVersion = databaseVersionFromMuncipleDll;
									// Silent mode makes DatabaseVersionUpdate set the
									// configuration version to the target and return
									// SettingsHelper's update status without showing any window.
									databaseVersionUpdateStatus = DatabaseVersionUpdate(databaseVersionFromMuncipleDll, SettingsHelper.InitialDatabaseVersion, true, out canContinue);
								}
							}
							else if (databaseVersionFromMuncipleDll.CompareTo(SettingsHelper.InitialDatabaseVersion) > 0)
							{
								// The database is already at the assembly version, so only the
								// configuration is brought in line and the start goes on.
								_databaseConfiguration.DatabaseVersion = databaseVersionFromMuncipleDll;
							}
							break;
						// A database newer than the assembly is not upgraded here; the
						// configuration only records the assembly version and whether the
						// comparison asked for a background update.
						case DatabaseVersionDifference.DB_VERSION_IS_HIGHER:
							_databaseConfiguration.DatabaseVersion = databaseVersionFromMuncipleDll;
							_databaseConfiguration.DatabaseNeedsToBeUpdated = runDatabaseUpdateInNewThread;
							break;
						case DatabaseVersionDifference.APP_VERSION_IS_HIGHER:
							// Opens the modal upgrade dialog. Startup stops afterwards whatever
							// the outcome, and the parent is flagged to restart only if the dialog
							// reports success.
							databaseVersionUpdateStatus = DatabaseVersionUpdate(databaseVersionFromDatabase, databaseVersionFromMuncipleDll, false, out canContinue);
							canContinue = false;
							break;
						case DatabaseVersionDifference.NO_INFO_ABOUT_DB_VERSION:
							// The window is modal, and its Closing handler may shut the
							// application down or start the program update before this line
							// returns.
							ShowDatabaseOldVersionWindow(databaseVersionFromDatabase);
							canContinue = false;
							toReturn.Success = false;
							toReturn.Message = "Plik baza.camp nie posiada w bazie Versions informacji o wersji";
							toReturn.Details = string.Concat(tryCompareDbVersions.Message, Environment.NewLine, tryCompareDbVersions.Details);
							break;
					}

					// A failed silent update replaces the message, and Details joins the update
					// status's message and details.
					if (!databaseVersionUpdateStatus.Success)
					{
						toReturn.Success = false;
						toReturn.Message = "Plik baza.camp nie posiada w bazie Versions informacji o wersji";
						toReturn.Details = string.Concat(databaseVersionUpdateStatus.Message, Environment.NewLine, databaseVersionUpdateStatus.Details);
					}
				}
				else
				{
					toReturn.Success = false;
					toReturn.Message = "Wystąpił nieoczekiwany błąd.";
					toReturn.Details = string.Concat(tryCompareDbVersions.Message, Environment.NewLine, tryCompareDbVersions.Details);
				}
			}
			catch (Exception ex)
			{
				toReturn.Success = false;
				toReturn.Message = "Wystąpił nieoczekiwany błąd.";
				toReturn.Details = ex.Message;
			}

			return toReturn;
		}

		/// <summary>
		/// In silent mode canContinue stays true. In interactive mode it is always false, and the
		/// returned Status stays successful; the upgrade outcome only shows in the parent's
		/// Restartuj flag.
		/// </summary>
		public Status DatabaseVersionUpdate(Version currentVersion, Version targetVersion, bool silentMode, out bool canContinue)
		{
			Status toReturn = new Status(true);
			canContinue = true;

			if (silentMode)
			{
				_databaseConfiguration.DatabaseVersion = targetVersion;
				toReturn = SettingsHelper.DatabaseVersionUpdate(targetVersion);
			}
			else
			{
				Status status = PerformUpgrade(currentVersion, targetVersion);
				if (status.Success)
				{
					_parentWindow.Restartuj = true;
				}
				canContinue = false;
			}

			return toReturn;
		}

		/// <summary>
		/// Okno wyświetlane, kiedy baza jest starszej wersji, niż jest w programach.
		/// </summary>
		private void ShowDatabaseOldVersionWindow(Version databaseVersion)
		{
			// The window is built from the same parameters object that is filled in below, so
			// settings made after construction still reach it.
			MessageParameters parameters = new MessageParameters();
			MessageWindow messageWindow = new MessageWindow(parameters);
			TextBlock messageContent = new TextBlock();

			string msg;

			msg = string.Empty;
			msg += "To co widzisz, dzieje sie ponieważ: ";
			msg += "Program stwierdził, że nie jest najnowszej wersji baza.camp";
			msg += "Jeżeli Twoja baza jest starszej wersji nie szkodzi!";
			// The database name is appended only for a remote server with a non-empty name.
			if (_databaseConfiguration.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB && !string.IsNullOrEmpty(_databaseConfiguration.DatabaseName))
			{
				msg = string.Concat(msg, " Baza danych: ", _databaseConfiguration.DatabaseName);
			}
			msg += string.Format("Program dokona aktualizacji bazy do najnowszej wersji: v{0}", databaseVersion);

			// The closing sentence and the extra Aktualizuj button appear only when the activation
			// info reports an active commercial network licence.
			if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaSieciowaAktywna)
			{
				msg += "To wszystko :-). Miłej pracy z naszym programem. Z wyrażeniami szacunku zespół Nordazo.";
			}

			messageContent.Text = msg;
			messageContent.TextWrapping = TextWrapping.Wrap;

			parameters.OwnerWindow = _parentWindow;
			parameters.WindowType = WindowType.YesNo;
			parameters.ShowCloseButton = true;
			parameters.Title = "Informacja";
			parameters.MessageContent = messageContent;
			parameters.YesButtonCustomText = "Aktualizuj program";
			parameters.NoButtonCustomText = "Zamknij program";
			parameters.ShowCloseButton = false;

			// The handler is attached before ShowDialog so that it sees every attempt to close the
			// window, including via the Yes and No buttons.
			messageWindow.Closing += OldVersionWindow_Closing;

			if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaSieciowaAktywna)
			{
				parameters.AddButton(GenerateAktualizujButton(messageWindow));
			}
			messageWindow.ShowDialog();
		}

		/// <summary>
		/// Shows the error text in the main area and the details in the expandable section. It
		/// always adds the Aktualizuj button, which opens the configuration window.
		/// </summary>
		public void ShowWindowWithCheckingVersionError(string error, string details)
		{
			MessageParameters parameters = new MessageParameters();
			MessageWindow messageWindow = new MessageWindow(parameters);
			parameters.Title = "Uwaga";

			parameters.WindowType = WindowType.Normal;
			parameters.ShowCloseButton = true;

			TextBlock messageContent = new TextBlock(new Run(error));
			messageContent.TextWrapping = TextWrapping.Wrap;
			parameters.MessageContent = messageContent;

			//Rozwijane szczegóły
			TextBlock messageDetails = new TextBlock(new Run(details));
			messageDetails.TextWrapping = TextWrapping.Wrap;
			parameters.MessageDetails = messageDetails;

			parameters.AddButton(GenerateAktualizujButton(messageWindow));
			messageWindow.ShowDialog();
		}

		/// <summary>
		/// The click lambda captures the message window, so the configuration window is opened with
		/// that window as its sender. The button has a fixed size of 120 by 23.
		/// </summary>
		private Button GenerateAktualizujButton(MessageWindow e)
			{
				Button zaktualizuj = new Button();
				zaktualizuj.Content = "Aktualizuj";
				zaktualizuj.Height = 23;
				zaktualizuj.Width = 120;
				zaktualizuj.Click += (s, ep) => _parentWindow.ShowConfigurationWindow(e);
			
			return zaktualizuj;
		}

		public void ShowConfigurationWindow(Window senderWindow)
		{
			_parentWindow.ShowConfigurationWindow(senderWindow);
		}

		private Status PerformUpgrade(Version currentVersion, Version targetVersion)
		{
			// The Status starts unsuccessful, so closing the dialog with a false or null
			// DialogResult counts as failure.
			Status toReturn = new Status(false);

			// The dialog receives this updater and the configuration, and is owned by the parent
			// window so it stays in front of it while modal.
			WindowDatabaseUpgrade job = new WindowDatabaseUpgrade(this, _aktywacjaAplikacjiInfo, _databaseConfiguration, currentVersion, targetVersion);
			job.Owner = _parentWindow;
			job.ShowDialog();

			if (job.DialogResult == true)
			{
				toReturn.Success = true;
			}

			return toReturn;
		}

		private void OldVersionWindow_Closing(object sender, CancelEventArgs e)
		{
			// Returns early when the parent is already closing, so this handler does not trigger a
			// second shutdown or an update.
			if (_parentWindow.IsClosing())
			{
				return;
			}

			ResponseEnum response = (sender as MessageWindow).Response.ResponseEnum;

			// None means the window was closed without a choice; it is treated like No and ends
			// the application.
			if (response == ResponseEnum.None || response == ResponseEnum.No)
			{
				Application.Current.Shutdown();
			}
			else if (response == ResponseEnum.Yes)
			{
				_parentWindow.ProgramAktualizacja();
				// Cancelling the close keeps the message window open after the program update has
				// been started; any other response lets it close normally.
				e.Cancel = true;
			}
		}
	}
}

/*
 * A dialog for wiping chosen sections of the shared user configuration: mail sending settings,
 * remote database settings and stored activation data. The choice is held in three bool properties
 * that raise PropertyChanged. The clean button first works out whether a restart will be needed,
 * then asks for confirmation, replaces each ticked section with a new default object, saves the
 * configuration, and finally either closes with DialogResult true or clears the ticks. The restart
 * check has to run before the sections are replaced, because it reads the current database type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WPFMessages;

namespace BraneTor.Okna.Konfiguracja
{
	/// <summary>
	/// Logika interakcji dla klasy OknoCzyszczenieDanych.xaml
	/// </summary>
	public partial class OknoCzyszczenieDanych : Window, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private void PropertyEvents(string property)
		{
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		public OknoCzyszczenieDanych()
		{
            // Set before InitializeComponent because this property's setter raises no change
            // notification, so anything reading it during initialization would otherwise see null.
            KonfiguracjaUzytkownika = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja;
            InitializeComponent();
		}

		KonfiguracjaUzytkownika _konfiguracjaUzytkownika;
		public KonfiguracjaUzytkownika KonfiguracjaUzytkownika
		{
			get { return _konfiguracjaUzytkownika; }
			private set { _konfiguracjaUzytkownika = value; }
		}

		bool _sendingFormsCleanData = false;
		public bool SendingFormsCleanData
		{
			get { return _sendingFormsCleanData; }
			set
			{
				// Notification is raised only on a real change, so setting the same value again is
				// silent.
				if (_sendingFormsCleanData != value)
				{
					_sendingFormsCleanData = value;
					PropertyEvents("SendingFormsCleanData");
				}
			}
		}

		bool _remoteDatabaseCleanData = false;
		public bool RemoteDatabaseCleanData
		{
			get { return _remoteDatabaseCleanData; }
			set
			{
				if (_remoteDatabaseCleanData != value)
				{
					_remoteDatabaseCleanData = value;
					PropertyEvents("RemoteDatabaseCleanData");
				}
			}
		}

		bool _storedActivationDataClean = false;
		public bool StoredActivationDataClean
		{
			get { return _storedActivationDataClean; }
			set
			{
				if (_storedActivationDataClean != value)
				{
					_storedActivationDataClean = value;
					PropertyEvents("StoredActivationDataClean");
				}
			}
		}

		bool _applicationNeedsToBeRastarted;
		public bool ApplicationNeedsToBeRestarted
		{
			get { return _applicationNeedsToBeRastarted;}
			private set { _applicationNeedsToBeRastarted = value; }
		}

		bool _applicationNeedsToClose;

		private void buttonWyczysc_Click(object sender, RoutedEventArgs e)
		{
			// Must run before CleanData, which would replace the database section and lose its
			// DatabaseType. It also sets _applicationNeedsToClose, which CzyNaPewno reads to add
			// the restart warning.
			ApplicationNeedsToBeRestarted = ApplicationNeedsToClose();

			if (!CzyNaPewno())
				return;

			CleanData();
			Save();
			AfterCleaning();
		}

		void AfterCleaning()
		{
			// When true, the user is told the application will close, and setting DialogResult closes
			// the dialog and hands the flag to the caller; otherwise the dialog stays open with the
			// ticks cleared.
			if (ApplicationNeedsToBeRestarted)
			{
				Information.Show("Aplikacja zostanie zamknięta, aby dokonane zmiany mogły zadziałać. Proszę uruchomić ją ponownie.", this);
				DialogResult = true;
			}
			else
			{
				ClearSelection();
			}
		}

		void ClearSelection()
		{
			// Each setter notifies only for a property that was true.
			SendingFormsCleanData = false;
			RemoteDatabaseCleanData = false;
			StoredActivationDataClean = false;
		}

		void CleanData()
		{
			if (SendingFormsCleanData)
				KonfiguracjaUzytkownika.Smtp = new KonfiguracjaSmtp();

			if (RemoteDatabaseCleanData)
				KonfiguracjaUzytkownika.KonfiguracjaBazyDanych = new KonfiguracjaBazyDanych();

			if (StoredActivationDataClean)
				KonfiguracjaUzytkownika.KonfiguracjaAktywacji = new KonfiguracjaAktywacji();
		}

		bool ApplicationNeedsToClose()
		{
			// Example: remote database ticked and the current type is not FILE_DB gives true. A
			// FILE_DB type, or an unticked remote database, gives false.
			_applicationNeedsToClose = RemoteDatabaseCleanData
				&& KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType != DatabaseTypes.FILE_DB;
			return _applicationNeedsToClose;
		}

		void Save()
		{
			KonfiguracjaUzytkownika.Zapisz();
		}

		/// <summary>
		/// Metoda sprawdza czy cokolwiek zaznaczono i jeśli tak, to wyświetla komunikat z zapytaniem czy na pewno usunąć. 
		/// </summary>
		/// <returns>true, jeśli użytkownik potwierdził usunięcie danych</returns>
		bool CzyNaPewno()
		{
			string resultString;

			// The question text is the same whichever combination of sections is ticked.
			if (SendingFormsCleanData || RemoteDatabaseCleanData || StoredActivationDataClean)
				resultString = "Usunięte zostaną dane do wysyłania wydruków e-mail.";
			else
			{
				Information.Show("Nie zaznaczono niczego do czyszczenia.", this);
				return false;
			}

			if (_applicationNeedsToClose)
				resultString += Environment.NewLine + "Aplikacja będzie trzeba uruchomić ponownie.";

			// Only a Yes answer proceeds. Any other response returns false, and
			// buttonWyczysc_Click then leaves the configuration unchanged.
			return Question.Show(resultString, this).ResponseEnum == WPFMessages.Enums.ResponseEnum.Yes;
		}
	}
}

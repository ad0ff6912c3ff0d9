using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using KonfiguracjaUzytkownikaProjekt;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.Okna.Konfiguracja;
using WPFMessages.Entities;
using WPFMessages.Enums;
using System.Collections.ObjectModel;
using System.Net.Sockets;

namespace BraneTor.Okna.Poczta
{
	/// <summary>
	/// Interaction logic for OknoKonfiguracja.xaml
	/// </summary>
	public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
	{
		#region Zmienne i klasy pomocnicze

		private readonly OknoGlowneAplikacja _owner;

		private User _selectedUser;

		public User SelectedUser
		{
			get { return _selectedUser; }
			set
			{
				_selectedUser = value;
				RaisePropertyChanged("SelectedUser");
			}
		}

		private bool _restartWymagany;

		public bool ApplicationNeedsToBeRestarted
		{
			get { return _restartWymagany; }
			private set { _restartWymagany = value; }
		}

		private KonfiguracjaUzytkownika _konfiguracja;
		public KonfiguracjaUzytkownika KonfiguracjaUzytkownika
		{
			get { return _konfiguracja; }
			private set { _konfiguracja = value; }
		}

		private AktywacjaAplikacjiInfo _aktywacjaInfo;
		public AktywacjaAplikacjiInfo AktywacjaInfo
		{
			get { return _aktywacjaInfo; }
			private set { _aktywacjaInfo = value; }
		}

		private bool _ustawienieMarginesow;

		private bool _zmienionoUstawienia;

		private bool _rejestrMultiKlipper;

		#region Klasy pomocnicze

		private ObservableCollection<User> _usersList;
		public ObservableCollection<User> UsersList
		{
			get
			{
				// Created on first access, so the grid binding and PobierzUzytkownikow always
				// share the same instance.
				if (_usersList == null)
				{
					_usersList = new ObservableCollection<User>();
				}

				return _usersList;
			}
		}
		#endregion
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		#endregion

		private void ZaladujUzytkownikow()
		{

			try
			{
				bool pokazZakladke = false;

				// Users are kept in the database, so without a configured connection and a known
				// version the tab stays hidden and no query runs.
				if (KonfiguracjaUzytkownika.KonfiguracjaBazyDanych != null && KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseVersion != null)
				{
					bool result = false;

					var status = UsersHelper.UsersListNotEmpty(out result);

					if (status.Success)
					{
						// With no users yet the tab is shown to anyone, but nothing is loaded.
						// Once users exist, only an administrator sees the tab and gets the list.
						// A failed status hides the tab.
						if (result == false)
						{
							pokazZakladke = true;
						}
						else if (UsersHelper.CurrentUser.IsAdministrator)
						{
							pokazZakladke = true;
							PobierzUzytkownikow();
						}
					}
				}

				zakladkaUzytkownicy.Visibility = pokazZakladke ? Visibility.Visible : Visibility.Collapsed;

				// Bound in every case, including when the tab is hidden or the list was not
				// loaded.
				gridUsers.DataContext = UsersList;
			}
			catch (Exception ex)
			{
				WPFMessages.Error.Show("Nie udało się wczytać ustawień użytkowników.", ex.Message, this);
			}

		}

		private void PobierzUzytkownikow()
		{
			try
			{
				using (var session = NHibernateSessionManager.Instance.GetSession())
				{
					// The query is materialised before the list is cleared, so a failing query
					// leaves the previous entries in place.
					var uzytkownicy = User.GetAll(session).ToList();

					// Cleared before refilling so repeated loads do not duplicate users.
					UsersList.Clear();

					if (uzytkownicy.Any())
					{
						foreach (var uzytkownik in uzytkownicy)
						{
							UsersList.Add(uzytkownik);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The innermost exception decides the message. A socket error is reported as a
				// connection problem with its own text; any other failure shows the outer message.
				Exception przyczyna = ex.GetBaseException();

				if (przyczyna is SocketException)
				{
					WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, przyczyna.Message, this);
				}
				else
				{
					WPFMessages.Error.Show("Nie udało się pobrać listy użytkowników.", ex.Message, this);
				}
			}
		}

		#region Zdarzenia formularza

		private void ButtonAnuluj_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private bool ZmienFolderDeklaracji()
		{
			// Stays false when the folder is unchanged.
			bool result = false;

			string staryFolder = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DeclarationsPath;

			string nowyFolder = textBoxDeclarationsFolder.Text.Trim();

			// The stored path and the trimmed text are compared as exact ordinal strings, so a
			// difference in letter case alone counts as a change.
			if (staryFolder != nowyFolder)
			{
				// The comparison above uses the stored setting, but the files are copied from the
				// resolved path, which may differ from the raw stored value.
				staryFolder = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.GetDeclarationsPath();

				if (CzyKopiowacPliki(staryFolder, nowyFolder, true, out result))
				{
					OknoKopiowaniePlikow okno = new OknoKopiowaniePlikow(staryFolder, nowyFolder, _rejestrMultiKlipper);
					okno.Owner = this;
					okno.ShowDialog();

					bool? okienkoWynik = okno.DialogResult;

					// A null DialogResult also passes this check. In that case the path stays
					// unchanged and result is returned as CzyKopiowacPliki left it.
					if (okno.KopiowaniePrzerwane == false && okienkoWynik != false && okno.StatusOperacji.Success)
					{
						okienkoWynik = okno.DialogResult;

						// Only an explicit true from the copy window saves the new folder. Until
						// then the configuration keeps pointing at the old one.
						if (okienkoWynik == true)
						{
							if (_rejestrMultiKlipper)
							{
								// Deleting the old folder is offered only after a complete copy,
								// and only when _rejestrMultiKlipper is set.
								Response response = WPFMessages.Question.Show("Pliki zostały skopiowane. Czy usunąć poprzedni folder " + staryFolder + "?", this);

								if (response.Response == ResponseEnum.TakDlaWszystkich || response.Response == ResponseEnum.Tak)
								{
									UsunFolder(staryFolder, true);
								}
							}

							KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DeclarationsPath = textBoxDeclarationsFolder.Text;
						}

						return result;
					}

					// A cancelled copy shows no message; only a failed operation status is
					// reported.
					if (okno.StatusOperacji.Success == false)
						WPFMessages.Error.Show(okno.StatusOperacji.Message, okno.StatusOperacji.Details, this);

					// Every interrupted, refused or failed copy ends here with result true. The
					// files and folders the window created under the new folder are then removed,
					// so no partial copy is left there.
					result = true;

					UsunSkopiowanePliki(okno.CreatedDirectories, okno.CreatedFiles, nowyFolder);
				}
				else if (result == false)
				{
					// Reached when CzyKopiowacPliki declines copying and leaves result false.
					// Answering Nie returns true; any other answer returns false.
					Response response = WPFMessages.Question.Show("Nie można skopiować plików do wskazanego folderu. Czy anulować zmianę folderu?", this);

					if (response.Response == ResponseEnum.Nie)
					{
						result = true;
					}
				}
			}

			return result;
		}

		#endregion

		#region Kontrolki

		internal OknoKonfiguracja windowConfiguration;
		internal TabControl zakladki;
		internal TabItem zakladkaUstawieniaOgolne;
		internal RadioButton radioShowAttachmentsPanel;
		internal RadioButton radioHideAttachmentsPanel;
		internal RadioButton radioShowHideAttachmentsPanelBasedOnLastSetting;
		internal Button buttonEditDictionaries;
		internal TextBox textBoxDeclarationsFolder;
		internal Button buttonDefaultFolder;
		internal Button buttonPickFolderForEDeclaration;
		internal StackPanel stackPanelNumberOfTriesSendingToEDeclarations;
		internal BraneTor.Kontrolki.IntegerUpDown textBoxNumberOfTriesSendingToEDeclarations;
		internal CheckBox checkBoxDisableGettingUpo;
		internal CheckBox checkBoxTurnOffFillInExamplesNotification;
		internal CheckBox checkBoxTurnOffAutoLicenseExtension;
		internal CheckBox checkBoxTurnOffAutoApplyPackageFormsUpdate;
		internal CheckBox checkBoxDontShowControlIsOnTheNextPageQuestion;
		internal TabItem zakladkaWysylanieDrukow;
		internal RadioButton MamKlientaPocztowego;
		internal RadioButton NieMamKlientaPocztowego;
		internal GroupBox UstawieniaOgolneGroupBox;
		internal Label label3;
		internal TextBox AdresSerweraTextBox;
		internal Label label6;
		internal BraneTor.Kontrolki.IntegerUpDown timeout;
		internal TextBox PortTextBox;
		internal Label label1;
		internal Label PortDomyslnyLabel;
		internal Label label2;
		internal TextBox AdresEmailTextBox;
		internal GroupBox ZabezpieczeniaUwierzytelnianieGroupBox;
		internal Label label7;
		internal ComboBox SzyfrowanieCombo;
		internal Label label8;
		internal ComboBox UwierzytelnianieCombo;
		internal Label label4;
		internal TextBox UzytkownikTextBox;
		internal Label label5;
		internal PasswordBox HasloTextBox;
		internal GroupBox KopiaGroupBox;
		internal CheckBox checkBoxKopiaSmtp;
		internal TabItem zakladkaSerwerProxy;
		internal RadioButton configTypeNoProxy;
		internal RadioButton configTypeAutoDiscover;
		internal RadioButton configTypeSystem;
		internal RadioButton configTypeManual;
		internal TextBox httpAdresAdres;
		internal BraneTor.Kontrolki.IntegerUpDown httpAdresPort;
		internal CheckBox useHTTPAdressAsDefault;
		internal TextBox sslAdresAdres;
		internal BraneTor.Kontrolki.IntegerUpDown sslAdresPort;
		internal TextBox excludePatterns;
		internal RadioButton configTypeAutoScript;
		internal TextBox autoConfigUrl;
		internal TabItem zakladkaDrukowanie;
		internal GroupBox groupBoxMarginesy;
		internal StackPanel stackPanelMarginHorizontal;
		internal BraneTor.Kontrolki.IntegerUpDown numericMarginLeft;
		internal BraneTor.Kontrolki.IntegerUpDown numericMarginTop;
		internal GroupBox groupBoxSkalowanie;
		internal RadioButton radioButtonOriginalSize;
		internal RadioButton radioButtonScalableSize;
		internal RadioButton radioButtonFitSize;
		internal CheckBox checkBoxZachowajProporcje;
		internal StackPanel stackPanel3;
		internal BraneTor.Kontrolki.IntegerUpDown numericPercent;
		internal GroupBox groupBoxInneDrukowanie;
		internal CheckBox checkBoxWylaczoneDrukowanieStopki;
		internal CheckBox checkPrintFills;
		internal GroupBox groupBoxWyrownanie;
		internal ComboBox comboBoxWyrownaniePoziome;
		internal ComboBox comboBoxWyrownaniePionowe;
		internal TabItem zakladkaKonfiguracjaBazyDanych;
		internal RadioButton BazaWPlikuCheckBox;
		internal RadioButton BazaNaSerwerzeCheckBox;
		internal Button dbRunCreator;
		internal GroupBox DBUstawieniaOgolneGroupBox;
		internal TextBox DBAdresSerweraTextBox;
		internal BraneTor.Kontrolki.IntegerUpDown DBPortIntegerUpDown;
		internal TextBox DBNazwaBazyDanychTextBox;
		internal TextBox DBNazwaUzytkownikaTextBox;
		internal PasswordBox DBHasloTextBox;
		internal GroupBox DBUstawieniaZaawansowaneGroupBox;
		internal CheckBox checkBoxUseSSL;
		internal Grid gridDbSSLSettings;
		internal TextBox textBoxCertLocation;
		internal Button buttonPickCertLocation;
		internal PasswordBox DBHasloTextBoxSSL;
		internal Button dbTestConnection;
		internal TabItem zakladkaUzytkownicy;
		internal DockPanel dockPanelUsers;
		internal Button addNewUser;
		internal Button deleteUser;
		internal Button editUser;
		internal Button buttonRefresh;
		internal DataGrid gridUsers;
		internal DataGridTemplateColumn kolumnaUzytkownicy1;
		internal DataGridTemplateColumn kolumnaUzytkownicy2;
		internal DataGridTemplateColumn kolumnaUzytkownicy3;
		internal TabItem zakladkaEksport;
		internal CheckBox checkBoxProtectPDFFile;
		internal TabItem zakladkaWeryfikacja;
		internal CheckBox checkBoxWeryfikujDruk;
		internal GroupBox groupBoxVatStatus;
		internal CheckBox checkBoxWeryfikujStatusVat;
		internal CheckBox checkBoxWeryfikujVatPodczasImportu;
		internal CheckBox checkBoxWeryfikujVatPodczasWypelnianiaDruku;
		internal CheckBox checkBoxWeryfikujVatPrzedWysylka;
		internal CheckBox checkBoxWeryfikujVatPrzedImportemDokumentu;
		internal TextBox textBoxFlatFilesFolder;
		internal Button buttonFlatFilesDefaultFolder;
		internal Button buttonPickFolderForFlatFiles;
		internal Button buttonOk;
		internal Button buttonAnuluj;

		#endregion
	}
}

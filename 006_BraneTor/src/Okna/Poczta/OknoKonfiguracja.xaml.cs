/*
 * A WPF settings dialog that edits the KonfiguracjaUzytkownika object handed to its constructor.
 * The constructor copies the stored settings into the controls: general, e-declaration, SMTP,
 * proxy, printing, database, export and flat-file. It then decides whether the users tab is shown
 * and fills that tab's list from the database. The users grid is bound to one ObservableCollection
 * that is cleared and refilled in place, so the binding set once stays valid. A change of the
 * e-declarations folder goes through a modal copy window, and a failed or cancelled copy has the
 * files and folders it created removed.
 */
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
using ConfigurableProxy.Enums;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WzoryDrukowUstawienia.Enums;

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
			// Raises PropertyChanged on every assignment, even when the same user is set again, so
			// bindings on SelectedUser refresh each time.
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
			// Created on first read, so the property never returns null and the grid bound once in
			// ZaladujUzytkownikow keeps the same instance that PobierzUzytkownikow refills.
			get
			{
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
			// With no subscriber the event field is null and nothing is raised.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		#endregion

		/// <summary>
		/// The users tab is shown only when a database with a known version is configured and
		/// UsersHelper reports success, and then either when the user list is empty (result false)
		/// or when the logged-in account is an admin. Only the admin case loads the list; any other
		/// outcome, including a failed status, collapses the tab.
		/// </summary>
		private void ZaladujUzytkownikow()
		{

			try
			{
				bool pokazZakladke = false;

				if (KonfiguracjaUzytkownika.KonfiguracjaBazyDanych != null && KonfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseVersion != null)
				{
					bool result = false;

					var status = UsersHelper.UsersListNotEmpty(out result);

					if (status.Success)
					{
						if (result == false)
						{
							pokazZakladke = true;
						}
						else if (ApplicationLogin.AccountManager.Instance.UserIsAdmin())
						{
							pokazZakladke = true;
							PobierzUzytkownikow();
						}
					}
				}

				zakladkaUzytkownicy.Visibility = pokazZakladke ? Visibility.Visible : Visibility.Collapsed;

				// The grid is bound even when the tab stays collapsed, so it gets an empty list
				// rather than null.
				gridUsers.DataContext = UsersList;
			}
			catch (Exception ex)
			{
				// An exception skips the visibility and binding lines above, so the tab keeps the
				// visibility it had.
				WPFMessages.Error.Show("Nie udało się wczytać ustawień użytkowników.", ex.Message, this);
			}

		}

		private void PobierzUzytkownikow()
		{
			try
			{
				using (var session = NHibernateSessionManager.Instance.GetSession())
				{
					// ToList runs before Clear, so a query that throws leaves the previous list in
					// place.
					var uzytkownicy = User.GetAll(session).ToList();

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
				// GetBaseException walks to the innermost exception, so a socket failure wrapped
				// by the data layer still gets the connection message, shown with that inner
				// exception's text.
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
			// Setting DialogResult closes a window opened with ShowDialog; on a window opened with
			// Show it throws InvalidOperationException.
			DialogResult = false;
			Close();
		}

		/// <summary>
		/// Returns false at once when the trimmed text equals the stored path. After a failed or
		/// cancelled copy, or when the user answers No to cancelling the change, it returns true.
		/// Otherwise it returns the value ZaDuzoPlikow put in result.
		/// </summary>
		private bool ZmienFolderDeklaracji()
		{
			bool result = false;

			string staryFolder = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DeclarationsPath;

			string nowyFolder = textBoxDeclarationsFolder.Text.Trim();

			if (staryFolder != nowyFolder)
			{
				// The stored path is compared as stored above, but the copy source is the path
				// GetDeclarationsPath resolves.
				staryFolder = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.GetDeclarationsPath();

				if (ZaDuzoPlikow(staryFolder, nowyFolder, true, out result))
				{
					OknoKopiowaniePlikow okno = new OknoKopiowaniePlikow(staryFolder, nowyFolder, _rejestrMultiKlipper);
					okno.Owner = this;
					okno.ShowDialog();

					bool? okienkoWynik = okno.DialogResult;

					// A null DialogResult passes this test as well as true; with null the stored
					// path is left unchanged and result is still returned.
					if (okno.OperationCanceled == false && okienkoWynik != false && okno.StatusOperacji.Success)
					{
						okienkoWynik = okno.DialogResult;

						if (okienkoWynik == true)
						{
							// The old folder is offered for deletion only when
							// _rejestrMultiKlipper is set, the same flag passed to the copy
							// window.
							if (_rejestrMultiKlipper)
							{
								Response response = WPFMessages.Question.Show("Pliki zostały skopiowane. Czy usunąć poprzedni folder " + staryFolder + "?", this);

								if (response.ResponseEnum == ResponseEnum.Yes)
								{
									UsunFolder(staryFolder, true);
								}
							}

							KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DeclarationsPath = textBoxDeclarationsFolder.Text;
						}

						return result;
					}

					// Reached when the copy was cancelled, ended with DialogResult false, or
					// failed; only a failure shows its message.
					if (okno.StatusOperacji.Success == false)
						WPFMessages.Error.Show(okno.StatusOperacji.Message, okno.StatusOperacji.Details, this);

					result = true;

					// Removes the files and folders the copy window recorded as created in the new
					// folder.
					UsunSkopiowanePliki(okno.CreatedDirectories, okno.CreatedFiles, nowyFolder);
				}
				else if (result == false)
				{
					// Reached when ZaDuzoPlikow returns false and leaves result false.
					Response response = WPFMessages.Question.Show("Nie można skopiować plików do wskazanego folderu. Czy anulować zmianę folderu?", this);

					if (response.ResponseEnum == ResponseEnum.No)
					{
						// Answering No returns true; Yes keeps false.
						result = true;
					}
				}
			}

			return result;
		}

		#endregion

		#region Inicjalizacja okna

		// Set when the user changes the e-declarations folder or the flat files folder; only a changed folder is checked.
		private bool _zmienionoFolderDeklaracji;

		private bool _zmienionoFolderPlikowPlaskich;

		/// <summary>
		/// The window edits the given configuration (its caller saves it) and opens on the given tab.
		/// </summary>
		public OknoKonfiguracja(KonfiguracjaUzytkownika konfiguracja, AktywacjaAplikacjiInfo aktywacjaInfo, OknoGlowneAplikacja owner, BraneTor.Enums.ZakladkiUstawienia aktywnaZakladka)
		{
			InitializeComponent();

			_owner = owner;
			KonfiguracjaUzytkownika = konfiguracja;
			AktywacjaInfo = aktywacjaInfo;

			// KonfiguracjaUzytkownika is assigned first because both loads read it.
			WczytajKonfiguracje();
			ZaladujUzytkownikow();

			// The enum value is used as the tab index, so its members must follow the tab order
			// starting from zero.
			zakladki.SelectedIndex = (int)aktywnaZakladka;
		}

		/// <summary>
		/// Shows the stored settings in the controls, as AkceptujBtnClick reads them back.
		/// </summary>
		private void WczytajKonfiguracje()
		{
			var ogolne = KonfiguracjaUzytkownika.Ogolne;
			checkBoxWeryfikujDruk.IsChecked = ogolne.CzyWeryfikowacDruk;
			checkBoxWeryfikujStatusVat.IsChecked = ogolne.CzySprawdzacStatusVat;
			checkBoxWeryfikujVatPodczasImportu.IsChecked = ogolne.CzySprawdzacStatusVatPrzedImportemKontrahenta;
			checkBoxWeryfikujVatPodczasWypelnianiaDruku.IsChecked = ogolne.CzySprawdzacStatusVatPodczasWypelnianiaDruku;
			checkBoxWeryfikujVatPrzedWysylka.IsChecked = ogolne.CzySprawdzacStatusVatPrzedWysylka;
			checkBoxWeryfikujVatPrzedImportemDokumentu.IsChecked = ogolne.CzySprawdzacStatusVatPrzedImportemDokumentu;
			checkBoxTurnOffFillInExamplesNotification.IsChecked = ogolne.TurnOffFillInExamplesNotification;
			checkBoxTurnOffAutoApplyPackageFormsUpdate.IsChecked = ogolne.TurnOffAutoApplyPackageFormsUpdate;
			checkBoxDontShowControlIsOnTheNextPageQuestion.IsChecked = ogolne.DontShowControlIsOnTheNextPageQuestion;
			checkBoxTurnOffAutoLicenseExtension.IsChecked = ogolne.TurnOffLicenseAutoExtension;
			// Runs only after every VAT checkbox holds its stored value.
			WlaczWszystkieMechanizmyWeryfikacjiStatusuVat();
			// Each radio button is set by its own comparison, so a stored value matching none of
			// the three leaves all of them unchecked.
			radioShowAttachmentsPanel.IsChecked = ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.SHOW;
			radioHideAttachmentsPanel.IsChecked = ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.HIDE;
			radioShowHideAttachmentsPanelBasedOnLastSetting.IsChecked = ogolne.TurnOffAttachmentPanel == ShowingAttachmentsPanel.BASED_ON_LAST_SETTING;

			// The stored path is shown unresolved, so ZmienFolderDeklaracji sees no change unless
			// the user edits the text.
			textBoxDeclarationsFolder.Text = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DeclarationsPath;
			textBoxNumberOfTriesSendingToEDeclarations.Value = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.NumberOfTriesSendingToEDeclarations;
			checkBoxDisableGettingUpo.IsChecked = KonfiguracjaUzytkownika.UstawieniaEDeklaracje.DisableGettingUpoAfterSending;

			// The radio buttons first: choosing the mail client clears the SMTP fields, and the combos reset the port and the
			// credentials, so the stored values are put in after them.
			var smtp = KonfiguracjaUzytkownika.Smtp;
			SzyfrowanieCombo.ItemsSource = Enum.GetValues(typeof(PocztaTrybySzyfrowania));
			UwierzytelnianieCombo.ItemsSource = Enum.GetValues(typeof(PocztaTrybyUwierzytelniania));
			MamKlientaPocztowego.IsChecked = smtp.SposobWysylaniaDrukow == PocztaSposobWysylaniaDrukow.KLIENT_POCZTOWY;
			NieMamKlientaPocztowego.IsChecked = smtp.SposobWysylaniaDrukow == PocztaSposobWysylaniaDrukow.APLIKACJA_BRANETOR;
			SzyfrowanieCombo.SelectedItem = smtp.TrybSzyfrowania;
			UwierzytelnianieCombo.SelectedItem = smtp.TrybUwierzytelniania;
			AdresSerweraTextBox.Text = smtp.AdresSerwera;
			PortTextBox.Text = smtp.Port.ToString();
			timeout.Value = smtp.Timeout;
			AdresEmailTextBox.Text = smtp.AdresEmail;
			UzytkownikTextBox.Text = smtp.Uzytkownik;
			HasloTextBox.Password = smtp.HasloOdszyfrowane;
			checkBoxKopiaSmtp.IsChecked = smtp.RodzajKopiiWiadomosci == PocztaRodzajeKopiiWiadomosci.SMTP;

			var proxy = KonfiguracjaUzytkownika.KonfiguracjaProxy;
			// As with the attachments panel, one comparison per proxy type; a value matching none
			// of the five leaves every option unchecked.
			configTypeNoProxy.IsChecked = proxy.ConfigType == ConfigType.NoProxy;
			configTypeAutoDiscover.IsChecked = proxy.ConfigType == ConfigType.AutomaticBrowserSettings;
			configTypeSystem.IsChecked = proxy.ConfigType == ConfigType.SystemSettings;
			configTypeManual.IsChecked = proxy.ConfigType == ConfigType.DirectProxy;
			configTypeAutoScript.IsChecked = proxy.ConfigType == ConfigType.AutomaticProxyConfigurationScript;
			httpAdresAdres.Text = proxy.HTTPAddress.Address;
			httpAdresPort.Value = proxy.HTTPAddress.Port;
			useHTTPAdressAsDefault.IsChecked = proxy.UseHTTPAdressAsDefault;
			sslAdresAdres.Text = proxy.SSLAddress.Address;
			sslAdresPort.Value = proxy.SSLAddress.Port;
			excludePatterns.Text = proxy.ExcludePatterns;
			autoConfigUrl.Text = proxy.AutoConfigUrl;

			var drukowanie = KonfiguracjaUzytkownika.UstawieniaDrukowanie;
			radioButtonOriginalSize.IsChecked = drukowanie.TrybSkalowania == TrybSkalowania.Oryginalny;
			radioButtonScalableSize.IsChecked = drukowanie.TrybSkalowania == TrybSkalowania.Procentowy;
			radioButtonFitSize.IsChecked = drukowanie.TrybSkalowania == TrybSkalowania.Dopasowanie;
			checkBoxZachowajProporcje.IsChecked = drukowanie.CzyZachowacProporcje;
			numericPercent.Value = drukowanie.Skala;
			numericMarginTop.Value = drukowanie.MarginesGorny;
			numericMarginLeft.Value = drukowanie.MarginesLewy;
			comboBoxWyrownaniePionowe.ItemsSource = Enum.GetValues(typeof(WyrownanieDrukuPionowe));
			// Enum.GetValues lists members sorted by value, so casting the stored value to an
			// index picks the right item only when the members are numbered 0, 1, 2 and so on; a
			// value of 2 then selects the third item.
			comboBoxWyrownaniePionowe.SelectedIndex = (int)drukowanie.WyrownanieDrukuPionowe;
			comboBoxWyrownaniePoziome.ItemsSource = Enum.GetValues(typeof(WyrownanieDrukuPoziome));
			comboBoxWyrownaniePoziome.SelectedIndex = (int)drukowanie.WyrownanieDrukuPoziome;
			checkBoxWylaczoneDrukowanieStopki.IsChecked = drukowanie.CzyWylaczoneDrukowanieStopki;
			checkPrintFills.IsChecked = drukowanie.PrintFills;

			LoadDatabaseConfiguration(KonfiguracjaUzytkownika.KonfiguracjaBazyDanych, false);
			checkBoxProtectPDFFile.IsChecked = KonfiguracjaUzytkownika.KonfiguracjaEksportu.ProtectPDFFromEditing;
			// Unlike the declarations folder, this shows the path GetFlatFilesPath resolves rather
			// than the stored value.
			textBoxFlatFilesFolder.Text = KonfiguracjaUzytkownika.KonfiguracjaPlikPlaski.GetFlatFilesPath();

			// Filling the folders is no change by the user.
			_zmienionoFolderDeklaracji = false;
			_zmienionoFolderPlikowPlaskich = false;
		}

		private void AddUserButton_Click(object sender, RoutedEventArgs e)
		{
			AddUser();
		}

		private void DeleteUserButton_Click(object sender, RoutedEventArgs e)
		{
			DeleteUser();
		}

		/// <summary>
		/// Removes what an interrupted copy made in the new folder: the files, then the folders, deepest first.
		/// </summary>
		private void UsunSkopiowanePliki(System.Collections.Generic.List<string> utworzoneKatalogi, System.Collections.Generic.List<string> utworzonePliki, string folderDocelowy)
		{
			foreach (var plik in utworzonePliki)
			{
				// A file that cannot be deleted is skipped and the rest are still tried.
				try { System.IO.File.Delete(plik); }
				catch { }
			}

			// Longer paths first puts each folder before its parent, for example C:\N\a\b (8
			// characters) before C:\N\a (6), so a parent's recorded subfolders are handled before
			// it.
			foreach (var katalog in utworzoneKatalogi.OrderByDescending(k => k.Length))
			{
				UsunFolder(katalog);
			}
		}

		/// <summary>
		/// A folder is usable for temporary files when a file can be written in it and removed; otherwise this throws.
		/// </summary>
		private void ZweryfikujFolderPlikowTymczasowych(string sciezka)
		{
			// A new GUID in N format gives 32 hex digits, so the test file does not overwrite an
			// existing one.
			string plik = System.IO.Path.Combine(sciezka, Guid.NewGuid().ToString("N") + ".tmp");
			// Any failure to write or delete, such as a missing folder or denied access,
			// propagates to the caller as an exception.
			System.IO.File.WriteAllText(plik, string.Empty);
			System.IO.File.Delete(plik);
		}

		#endregion
	}
}

/*
 * Runs licence activation as steps on a tab control whose tab headers are hidden: login, choosing
 * a licence fetched from the server, entering the licence user's name, and a finish page.
 * InicjujOkno runs on Loaded. It fills in remembered data, works out the release and
 * non-commercial flags, and picks the first step from WindowActivationMode and trybOkna. Selecting
 * the licence-choice tab calls PobierzLicencje, which sets bindable properties that the XAML reads
 * through PropertyChanged. AktywujLicencje deactivates first in extend mode, then activates the
 * chosen licence and moves to the finish tab. The dialog returns true after the finish button,
 * after a successful release, or when it is closed while on the finish tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

using BraneTor.Enums;
using BraneTor.Narzedziowe;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Enums;
using Nordazo.AktywacjaAplikacji.Registry;
using Nordazo.InternetConnection;
using KonfiguracjaUzytkownikaProjekt;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;
using Nordazo.AktywacjaAplikacji.Texts;
using TalreTra;
using TalreTra.Entities;
using TalreTra.Enums;
using TalreTra.LogowanieWebService;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using ExceptionExtensionProject;
using License = Nordazo.AktywacjaAplikacji.AktywacjaWebService.License;
using Window = System.Windows.Window;

namespace BraneTor.Okna.Aktywacja
{
    /// <summary>
    /// Interaction logic for OknoAktywacjaAplikacji.xaml
    /// </summary>
    public partial class OknoAktywacjaAplikacji : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Picks the activation path. REJESTRACJA activates as DARMOWA with account 0,
        /// REJESTRACJA_I_AKTYWACJA activates as KOMERCYJNA with the login credentials and idKonta,
        /// and outside extend mode any other value closes the window with DialogResult false.
        /// </summary>
        readonly TrybOknoAktywacja trybOkna;
        /// <summary>
        /// Height captured just before a step change, so that Window_SizeChanged can keep the
        /// window centred vertically; while it is 0 no shift is applied.
        /// </summary>
        private double poprzedniaWysokoscOkna;
        /// <summary>
        /// Updated only when the TabControl itself raised SelectionChanged; drives the help keyword
        /// and focus.
        /// </summary>
        private TabItem wybranaZakladka;
        /// <summary>
        /// Account id used to fetch licences and for commercial activation. It comes from the
        /// registry in extend mode or from the first account after login; InicjujOkno treats values
        /// of 0 or less as no account.
        /// </summary>
        private int idKonta;
        /// <summary>
        /// Links opened by the autologin hyperlinks. They come from AutoLoginLinkGet in extend mode
        /// or from the logged-in account; while blank, the handlers do nothing.
        /// </summary>
        private string autologinKonto;
        private string autologinLicencje;
        /// <summary>
        /// Current activation state: DniDoKonca feeds the remaining-days text, the flags feed the
        /// release and non-commercial checks, and DataDo is compared with licence expiry dates.
        /// </summary>
        private readonly AktywacjaAplikacjiInfo aktywacjaInfo;
        private readonly OknoGlowneAplikacja oknoGlowneAplikacja;
        /// <summary>
        /// Optional warning passed in; each method that reads it checks it for null first.
        /// </summary>
        private LicenseWarning licenseWarning;
        /// <summary>
        /// Shared instance for registry checks, deactivation and activation; InicjujOkno and
        /// ButtonNonCommercial_Click each build a separate instance for their own checks.
        /// </summary>
        private readonly Nordazo.AktywacjaAplikacji.AktywacjaAplikacji aktywacja;
        /// <summary>
        /// Registry access for the stored account id, the stored licence user name and the
        /// once-only expired-message flag.
        /// </summary>
        private readonly ObslugaRejestruAktywacja rejestr;
        /// <summary>
        /// When not null, InicjujOkno selects it and activates it straight after setting up the
        /// window.
        /// </summary>
        private readonly License licenseFromBase;

        #region Właściwości binded
        /// <summary>
        /// Obsługa triggerowania powiadomień o zmianie wartości właściwości.
        /// </summary>
        protected void NotifyPropertyChanged(string property)
        {
            // Copying the event to a local first means a subscriber removed between the null check
            // and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this,
                        new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Licencja wybrana do aktywacji.
        private License licenseToActivate;
        /// <summary>
        /// Set by the auto-selection in PobierzLicencje, by a checked radio button, or from
        /// licenseFromBase, and cleared by the back button; AktywujLicencje reads its IdAccess and
        /// ExpirationDate. It notifies only when the reference changes.
        /// </summary>
        public License LicenseToActivate
        {
            get { return licenseToActivate; }
            private set
            {
                if (licenseToActivate != value)
                {
                    licenseToActivate = value;
                    NotifyPropertyChanged(nameof(LicenseToActivate));
                }
            }
        }

        // Czy licencję można zwolnić.
        private bool licenseCanBeReleased;
        /// <summary>
        /// Computed once in InicjujOkno from the registry directory check and the damaged-licence
        /// flag.
        /// </summary>
        public bool LicenseCanBeReleased
        {
            get { return this.licenseCanBeReleased; }
            set
            {
                if (this.licenseCanBeReleased != value)
                {
                    this.licenseCanBeReleased = value;
                    NotifyPropertyChanged("LicenseCanBeReleased");
                }
            }
        }

        // Właściwość wyświetlająca datę zakończenia licencji.
        private string licenseEndDate;
        public string LicenseEndDate
        {
            get { return licenseEndDate; }
            set
            {
                if (licenseEndDate != value)
                {
                    licenseEndDate = value;
                    NotifyPropertyChanged(ClassExtensionProject.MembersOf<OknoAktywacjaAplikacji>.GetName(x => x.LicenseEndDate));
                }
            }
        }

        // Właściwość wyświetlająca liczbę dni do zakończenia licencji.
        private string licenseDaysToEnd;
        /// <summary>
        /// Notifies on every set, even an equal value. InicjujOkno converts it back with
        /// Convert.ToInt32, so it must hold integer text.
        /// </summary>
        public string LicenseDaysToEnd
        {
            get { return licenseDaysToEnd; }
            set
            {
                licenseDaysToEnd = value;
                NotifyPropertyChanged(ClassExtensionProject.MembersOf<OknoAktywacjaAplikacji>.GetName(x => x.LicenseDaysToEnd));
            }
        }

        // Czy licencja niekomercyjna, może zostać aktywowana
        private bool nieKomercyjnaLicencjaMozeBycWlaczona;
        /// <summary>
        /// True when the non-commercial mode is not yet active, or when the current licence can be
        /// released.
        /// </summary>
        public bool NonCommercialLicenseCanBeActivated
        {
            get { return nieKomercyjnaLicencjaMozeBycWlaczona; }
            set
            {
                if (nieKomercyjnaLicencjaMozeBycWlaczona != value)
                {
                    nieKomercyjnaLicencjaMozeBycWlaczona = value;
                    NotifyPropertyChanged("NonCommercialLicenseCanBeActivated");
                }
            }
        }

        private bool przypomnijMiPozniej;
        /// <summary>
        /// Set to true only in extend mode when the warning is an end-of-licence warning raised at
        /// start-up.
        /// </summary>
        public bool RemindMeLater
        {
            get { return przypomnijMiPozniej; }
            set
            {
                przypomnijMiPozniej = value;
                NotifyPropertyChanged(ClassExtensionProject.MembersOf<OknoAktywacjaAplikacji>.GetName(x => x.RemindMeLater));
            }
        }

        // Czy użytkownik nie ma wolnych licencji do wykorzystania
        private bool kontoNieMaWolnychLicencji;
        /// <summary>
        /// PokazBrakWolnychLicencji sets it to true when the server list is null or empty;
        /// PobierzLicencje sets it back to false once a non-empty list arrives.
        /// </summary>
        public bool AccountHaveNoFreeLicense
        {
            get { return kontoNieMaWolnychLicencji; }
            set
            {
                kontoNieMaWolnychLicencji = value;
                NotifyPropertyChanged("AccountHaveNoFreeLicense");
            }
        }

        // Czy konto ma licencje, które mogą być aktywowane.
        private bool kontoMaLicencjeKtoreMogaBycAktywowane;
        /// <summary>
        /// Reset to false at the start of each PobierzLicencje and set to true when at least one
        /// licence has IsAvaiable.
        /// </summary>
        public bool AccountHaveLicensesThatCanBeActivated
        {
            get {   return kontoMaLicencjeKtoreMogaBycAktywowane; }
            set
            {
                kontoMaLicencjeKtoreMogaBycAktywowane = value;
                NotifyPropertyChanged("AccountHaveLicensesThatCanBeActivated");
            }
        }

        // Czy konto posiada kilka licencji.
        private bool kontoMaKilkaLicencji;
        /// <summary>
        /// Set to true in PobierzLicencje when the server list holds other than exactly one
        /// licence.
        /// </summary>
        public bool AccountHaveMultipleLicenses
        {
            get { return kontoMaKilkaLicencji; }
            set
            {
                kontoMaKilkaLicencji = value;
                NotifyPropertyChanged("AccountHaveMultipleLicenses");
            }
        }

        // Czy wszystkie licencje są takie same
        private bool kontoMaRownymiLicencjeKtóreMogaBycAktywowane;
        /// <summary>
        /// True when PobierzLicencje picked a licence by itself. That happens for a single
        /// available licence expiring after DataDo, or for several available licences that all
        /// share the first licence's dates and expire after DataDo.
        /// </summary>
        public bool AccountHaveSameLicensesThatCanBeActivated
        {
            get { return kontoMaRownymiLicencjeKtóreMogaBycAktywowane; }
            set
            {
                kontoMaRownymiLicencjeKtóreMogaBycAktywowane = value;

                NotifyPropertyChanged("AccountHaveSameLicensesThatCanBeActivated");
            }
        }

        // Typ licencji, która została aktywowana.
        private RodzajAktywacji typLicencjiAktywowanej;
        /// <summary>
        /// Set just before switching to the finish tab: KOMERCYJNA after AktywujLicencje, DARMOWA
        /// after a successful non-commercial activation.
        /// </summary>
        public RodzajAktywacji ActivatedLicenseKind
        {
            get { return typLicencjiAktywowanej; }
            set
            {
                if (typLicencjiAktywowanej != value)
                {
                    typLicencjiAktywowanej = value;
                    NotifyPropertyChanged("ActivatedLicenseKind");
                }
            }
        }

        // Przechowuje listę licencji pobranych z serwera.
        private ObservableCollection<License> listaLicencjiPobranychZSerwera;
        /// <summary>
        /// Replaced by a new collection on each fetch, so the setter's notification is what lets
        /// bound controls see the new list.
        /// </summary>
        public ObservableCollection<License> LicenseListFromServer
        {
            get { return listaLicencjiPobranychZSerwera; }
            private set
            {
                listaLicencjiPobranychZSerwera = value;
                NotifyPropertyChanged("LicenseListFromServer");
            }
        }

        // Określa tryb w którym jest uruchomione okno aktywacji.
        private ActivationWindowOpeningMode windowActivationMode;
        /// <summary>
        /// Set only in the constructor, so it raises no notification. EXTEND_LICENSE changes how
        /// the window is set up, makes activation deactivate first, makes the back button close the
        /// window and affects when the list panels are shown.
        /// </summary>
        public ActivationWindowOpeningMode WindowActivationMode
        {
            get { return windowActivationMode; }
            private set
            {
                windowActivationMode = value;
            }
        }

        // Przechowuje dane zapisane do poprzedniego logowania
        private DaneLogowania savedLoginData;
        /// <summary>
        /// Taken from the user configuration in the constructor; the fill-in and save helpers work
        /// on this object.
        /// </summary>
        public DaneLogowania SavedLoginData
        {
            get { return savedLoginData; }
            private set
            {
                savedLoginData = value;
            }
        }

        // Przechowuje zapisane dane użytkownika licencji
        private DaneUzytkownikaLicencji savedUserLicenseData;
        /// <summary>
        /// Same source as SavedLoginData. WyczyscDaneUzytkownikaLicencjiPoZmianieKonta reads its
        /// remember flag without a null check.
        /// </summary>
        public DaneUzytkownikaLicencji SavedUserLicenseData
        {
            get { return savedUserLicenseData; }
            private set
            {
                savedUserLicenseData = value;
            }
        }
        #endregion

        #region Inicjalizacja okna
        /// <summary>
        /// The window runs in the given mode for the given activation; a licence warning and a licence to activate at
        /// once may be handed in. The steps are set up once the window is shown.
        /// </summary>
        public OknoAktywacjaAplikacji(TrybOknoAktywacja trybOkna, ActivationWindowOpeningMode windowActivationMode, AktywacjaAplikacjiInfo aktywacjaInfo,
            OknoGlowneAplikacja oknoGlowneAplikacja, LicenseWarning licenseWarning, License licenseFromBase)
        {
            // InitializeComponent must run first so that the named controls exist before any
            // handler touches them.
            InitializeComponent();

            this.trybOkna = trybOkna;
            this.WindowActivationMode = windowActivationMode;
            this.aktywacjaInfo = aktywacjaInfo;
            this.oknoGlowneAplikacja = oknoGlowneAplikacja;
            this.licenseWarning = licenseWarning;
            this.licenseFromBase = licenseFromBase;
            // Built with the application id from the settings; the same id is passed to every
            // other activation call in this window.
            this.aktywacja = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Properties.Settings.Default.IdAplikacja);
            this.rejestr = new ObslugaRejestruAktywacja();
            this.SavedLoginData = KonfiguracjaUzytkownika.Instancja.KonfiguracjaAktywacji.DaneLogowania;
            this.SavedUserLicenseData = KonfiguracjaUzytkownika.Instancja.KonfiguracjaAktywacji.DaneUzytkownikaLicencji;

            // Setup is deferred to Loaded because InicjujOkno may set DialogResult, resize and
            // position the window, and switch tabs. WPF allows DialogResult only on a window
            // already shown with ShowDialog.
            Loaded += (sender, e) => InicjujOkno();
        }

        private void WindowActivation_Loaded(object sender, RoutedEventArgs e)
        {
            // With the headers hidden the user cannot jump between steps; the steps change only
            // when code sets SelectedItem.
            UkryjNaglowkiZakladek();
        }

        // Ukrycie nagłówków zakładek z krokami aktywacji.
        private void UkryjNaglowkiZakladek()
        {
            // A style that collapses each TabItem container hides its header, while the TabControl
            // still shows the content of the selected tab.
            Style style = new Style();
            style.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
            TabControlActivationSteps.ItemContainerStyle = style;
        }

        private void WczytajZapamietaneDane()
        {
            // Both helpers return early when their saved object is null, which leaves the fields
            // empty.
            WczytajZapamietaneDaneLogowania();
            WczytajZapamietaneDaneUzytkownikaLicencji();
        }

        private void WczytajZapamietaneDaneLogowania()
        {
            if (SavedLoginData == null)
            {
                return;
            }

            UzytkownikTextBox.Text = SavedLoginData.LoginOdszyfrowane;
            PasswordBox.Password = SavedLoginData.HasloOdszyfrowane;
            checkBoxRememberLoginData.IsChecked = SavedLoginData.ZapamietajDaneLogowania;
        }

        private void WczytajZapamietaneDaneUzytkownikaLicencji()
        {
            if (SavedUserLicenseData == null)
            {
                return;
            }

            textBoxUserName.Text = SavedUserLicenseData.ImieOdszyfrowane;
            textBoxUserSurname.Text = SavedUserLicenseData.NazwiskoOdszyfrowane;
            checkBoxRememberUserData.IsChecked = SavedUserLicenseData.ZapamietajDaneUzytkowaniaLicencji;
        }

        /// <summary>
        /// Sets up the first step. Extend mode loads the account from the registry, shows warnings
        /// and opens the licence-choice step, which fetches licences. Any other mode shows the
        /// once-only expired message and either reveals the activation grid or closes the window. A
        /// licence passed in is then activated at once.
        /// </summary>
        private void InicjujOkno()
        {
            WczytajZapamietaneDane();

            // Ceiling counts a partial day as a whole one: 2.3 days gives 3 and 0.4 gives 1, while
            // 0 or a negative value adds no text.
            int daysNumber = (int)Math.Ceiling(aktywacjaInfo.DniDoKonca);

            if (daysNumber > 0)
            {
                Run numberInBold = DrukProgramMechanizmy.EndOfLicenseFormated(daysNumber);

                numberInBold.FontWeight = FontWeights.Normal;

                textBlockLicenseInfo.Inlines.Add(numberInBold);
            }

            // A licence can be released only when the registry activation directory exists and is
            // not empty and the current licence is marked as damaged.
            LicenseCanBeReleased = this.aktywacja.RejestrKatalogAktwacjiIstniejeNiepusty() && aktywacjaInfo.LicencjaJestUszkodzona;
            // For example, with non-commercial mode already active and no release possible, the
            // result is false and the non-commercial option stays off.
            NonCommercialLicenseCanBeActivated = !aktywacjaInfo.AplikacjaJestNiekomercyjnaAktywna || LicenseCanBeReleased;

            if (WindowActivationMode == ActivationWindowOpeningMode.EXTEND_LICENSE)
            {
                this.Title = Informations.TytulOknoPrzedluzenie;

                // If the stored id is 0 or less, nothing else in this branch runs and the window
                // stays on its default tab.
                idKonta = rejestr.AktywacjaIdNordazoAccount;

                if (idKonta > 0)
                {
                    var checkerAktywacja = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Properties.Settings.Default.IdAplikacja);

                    // The licence info grid is shown only when the activation info can be read
                    // (called with false).
                    if (checkerAktywacja.OdczytajAktywacjaInfo(false) != null)
                    {
                        this.gridLicenseInfo.Visibility = Visibility.Visible;
                    }

                    AccountManager accountManager = new AccountManager(ApplicationKind.DRUKI);

                    autologinKonto = accountManager.AutoLoginLinkGet(idKonta, AutoLoginLinkKind.ACCOUNT);
                    autologinLicencje = accountManager.AutoLoginLinkGet(idKonta, AutoLoginLinkKind.LICENSES);

                    if (licenseWarning != null)
                    {
                        // Formats the expiry date with the application's alternate date format;
                        // WypelnijOstrzezenieLicencji later appends this value, so it must be set
                        // before that call.
                        LicenseEndDate = string.Concat("", licenseWarning.ExpirationDate.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyInny), "");
                        LicenseDaysToEnd = licenseWarning.DaysToEnd.ToString();

                        if (licenseWarning.WarningOnStartup && licenseWarning.LicenseWarningKind == LicenseWarningKind.END_OF_LICENSE)
                        {
                            RemindMeLater = true;
                            checkBoxRemindMeLater.Visibility = Visibility.Visible;
                        }

                        // Converts the text just set back to a number. With DaysToEnd 5 and a
                        // reminder setting of 7, for example, the end-of-licence banner is filled
                        // and shown.
                        if (Convert.ToInt32(LicenseDaysToEnd) <= UstawieniaProgram.PrzypomnieniePierwszeKoniecAbonamentu)
                        {
                            WypelnijOstrzezenieLicencji();
                            borderEndOfLicenseWarning.Visibility = Visibility.Visible;
                        }

                        // These registry names overwrite any remembered names that
                        // WczytajZapamietaneDane put in the fields earlier.
                        textBoxUserName.Text = rejestr.LicencjaAktywacjaImie;
                        textBoxUserSurname.Text = rejestr.LicencjaAktywacjaNazwisko;
                    }

                    // The list area is shortened while the warning banner takes up space: 340 with
                    // the banner, 450 without, and 490 outside extend mode.
                    if (borderEndOfLicenseWarning.Visibility == Visibility.Visible)
                    {
                        this.stackPanelWithLicenses.Height = 340;
                    }
                    else
                    {
                        this.stackPanelWithLicenses.Height = 450;
                    }

                    // Repositions the window after the heights change, so the enlarged window
                    // still fits the screen.
                    PolozenieOkna.DopasujDoEkranu(this);

                    // Selecting this tab raises SelectionChanged, which runs PobierzLicencje with
                    // the registry account id.
                    TabControlActivationSteps.SelectedItem = TabStepChooseLicense;
                }
            }
            else
            {
                this.stackPanelWithLicenses.Height = 490;
                borderEndOfLicenseWarning.Visibility = Visibility.Collapsed;

                // The message is shown at most once across runs, because the registry flag
                // persists.
                PokazKomunikatLicencjaWygasla();

                var typOknoOtwarcia = trybOkna;

                if (typOknoOtwarcia == TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA)
                {
                    this.Title = Informations.TytulOknoAktywacja;
                    gridAktywacja.Visibility = Visibility.Visible;

                    PolozenieOkna.DopasujDoEkranu(this);
                }
                else if (typOknoOtwarcia != TrybOknoAktywacja.REJESTRACJA)
                {
                    // DialogResult false closes the dialog and reports that nothing was activated.
                    DialogResult = false;
                    Close();
                }
            }

            if (this.licenseFromBase != null)
            {
                this.LicenseToActivate = this.licenseFromBase;
                // This activates without running WalidujDaneUzytkownikaLicencji, using whatever
                // the name fields hold at this point.
                this.AktywujLicencje();
            }

            // DataContext is set last, so the grid binds to this window's properties after they
            // have been filled.
            DataGridLicenses.DataContext = this;
        }
        #endregion

        #region Sekcja licencji
        #region CzyNalezyWyswietlicKomunikatLicencjaWygasla
        /// <summary>
        /// Wyświetla jednorazowo informację o wygaśnięciu licencji.
        /// </summary>
        private void PokazKomunikatLicencjaWygasla()
        {
            // The flag is written only after the message was really shown, so a run without an
            // expired warning does not use up the single display.
            if (rejestr.AktywacjaWyswietlonoKomunikatLicencjaWygasla)
            {
                return;
            }

            if (licenseWarning == null || licenseWarning.LicenseWarningKind != LicenseWarningKind.LICENSE_EXPIRED)
            {
                return;
            }

            WypelnijOstrzezenieLicencji();
            borderLicenseEndedWarning.Visibility = Visibility.Visible;
            rejestr.AktywacjaWyswietlonoKomunikatLicencjaWygasla = true;
        }
        #endregion

        #region Treść ostrzeżenia o licencji
        /// <summary>
        /// Adds inlines to the warning text blocks without clearing them, so each call adds more
        /// text. The END_OF_LICENSE kind fills textBlockWarning with the day count and
        /// LicenseEndDate; LICENSE_EXPIRED fills textBlockLicenseEndedWarning with the expiry date.
        /// </summary>
        private void WypelnijOstrzezenieLicencji()
        {
            Run run = new Run();

            if (licenseWarning == null)
            {
                return;
            }

            imageWarning.Visibility = Visibility.Visible;

            LicenseWarningKind rodzajOstrzezenia = licenseWarning.LicenseWarningKind;

            if (rodzajOstrzezenia == LicenseWarningKind.END_OF_LICENSE)
            {
                int dniDoKonca = licenseWarning.DaysToEnd;

                textBlockWarning.Inlines.Add("");

                if (licenseWarning.LastDay)
                {
                    run.Text = "";
                }
                else
                {
                    // The shown count is one less than DaysToEnd except when it is 1: 5 becomes 4,
                    // and 1 stays 1. LastDay takes the other branch.
                    if (dniDoKonca != 1)
                    {
                        dniDoKonca--;
                    }

                    // LiczbaDniOdmiana picks the word form that agrees with the final day count.
                    run.Text = string.Concat(new string[] { "", dniDoKonca.ToString(), "", DrukProgramMechanizmy.LiczbaDniOdmiana(dniDoKonca), "" });
                }

                run.FontWeight = FontWeights.Bold;
                textBlockWarning.Inlines.Add(run);
                textBlockWarning.Inlines.Add(LicenseEndDate + "");
            }
            else if (rodzajOstrzezenia == LicenseWarningKind.LICENSE_EXPIRED)
            {
                textBlockLicenseEndedWarning.Inlines.Add("");

                // The expiry date uses the same alternate date format as LicenseEndDate.
                run.Text = string.Concat("", licenseWarning.ExpirationDate.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyInny), "");
                run.FontWeight = FontWeights.Bold;

                textBlockLicenseEndedWarning.Inlines.Add(run);
            }
        }
        #endregion

        #region WarningImpressControl
        /// <summary>
        /// Called when available licences exist. It gives the end-of-licence banner a muted look
        /// and hides the warning icon. Assigning Text replaces the inlines that
        /// WypelnijOstrzezenieLicencji added.
        /// </summary>
        private void UstawWygladOstrzezenia()
        {
            if (licenseWarning != null && licenseWarning.LicenseWarningKind == LicenseWarningKind.END_OF_LICENSE)
            {
                // ConvertFromString returns object, hence the cast; a new converter is created for
                // each brush.
                borderEndOfLicenseWarning.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#e0e0e0");

                borderEndOfLicenseWarning.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("transparent");

                textBlockWarning.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#e0e0e0");
            }

            imageWarning.Visibility = Visibility.Collapsed;
            textBlockWarning.Text = "";
        }
        #endregion

        #region Pobieranie licencji z serwera
        /// <summary>
        /// Runs each time the licence-choice tab is selected. It resets the flags and hides both
        /// panels before the request, so a failed or empty result leaves them hidden. It then
        /// decides whether to pick a licence by itself and whether to show the list.
        /// </summary>
        private void PobierzLicencje()
        {
            this.AccountHaveSameLicensesThatCanBeActivated = false;
            this.AccountHaveLicensesThatCanBeActivated = false;

            stackPanelWithLicenses.Visibility = Visibility.Collapsed;
            dockPanelWithLicenses.Visibility = Visibility.Collapsed;

            // Returns a status and gives the list through the out parameter; the list is used only
            // when the status succeeded.
            var bladPobieraniaLicencji = AktywacjaMechanizmy.GetAllLicensesUsingActivationData(idKonta, Properties.Settings.Default.IdAplikacja, out LicensesList zapytanieListaLicencji);

            if (!bladPobieraniaLicencji.Success)
            {
                // A failed fetch sends the user back to the login step instead of showing an error
                // here.
                TabControlActivationSteps.SelectedItem = TabStepLogin;
                return;
            }

            if (zapytanieListaLicencji == null || zapytanieListaLicencji.List == null || !zapytanieListaLicencji.List.Any())
            {
                PokazBrakWolnychLicencji();
                return;
            }

            AccountHaveNoFreeLicense = false;

            LicenseListFromServer = new ObservableCollection<License>(zapytanieListaLicencji.List);

            // This LINQ query is deferred, so it is evaluated again by the Any below and by the
            // All in the multiple-licence branch.
            var dostepneLicencje = LicenseListFromServer.Where(x => x.IsAvaiable);

            if (dostepneLicencje.Any())
            {
                AccountHaveLicensesThatCanBeActivated = true;

                UstawWygladOstrzezenia();

                stackPanelWithLicenses.Visibility = Visibility.Visible;
            }

            if (LicenseListFromServer.Count == 1)
            {
                License licenseFromList = this.LicenseListFromServer.FirstOrDefault();

                // A single licence is picked only if it is available and expires after the current
                // activation's DataDo; otherwise the user must pick, or the list stays empty.
                if (licenseFromList != null && licenseFromList.IsAvaiable && aktywacjaInfo.DataDo < licenseFromList.ExpirationDate)
                {
                    AccountHaveSameLicensesThatCanBeActivated = true;

                    licenseFromList.IsSelected = true;

                    this.LicenseToActivate = licenseFromList;
                }
            }
            else
            {
                AccountHaveMultipleLicenses = true;

                bool wszystkieLicencjeTakieSame = false;

                // The comparison baseline is the first licence in the whole list, which may itself
                // be unavailable; only available licences are checked against it.
                License firstLicense = this.LicenseListFromServer.First();

                if (AccountHaveLicensesThatCanBeActivated)
                {
                    // All on an empty sequence would be true, but this runs only when at least one
                    // licence is available.
                    wszystkieLicencjeTakieSame = dostepneLicencje.All(x => x.StartDate == firstLicense.StartDate && x.ExpirationDate == firstLicense.ExpirationDate);
                }

                if (wszystkieLicencjeTakieSame && aktywacjaInfo.DataDo < firstLicense.ExpirationDate)
                {
                    AccountHaveSameLicensesThatCanBeActivated = true;

                    firstLicense.IsSelected = true;

                    this.LicenseToActivate = firstLicense;
                }
            }

            // The list is shown when licences can be activated and either no licence was picked by
            // itself or the window is in extend mode. In other modes, an automatic pick hides the
            // list.
            if (!AccountHaveNoFreeLicense && AccountHaveLicensesThatCanBeActivated
                && (!AccountHaveSameLicensesThatCanBeActivated || WindowActivationMode == ActivationWindowOpeningMode.EXTEND_LICENSE))
            {
                dockPanelWithLicenses.Visibility = Visibility.Visible;
                stackPanelWithLicenses.Visibility = Visibility.Visible;
            }

            if (dockPanelWithLicenses.Visibility == Visibility.Visible)
            {
                return;
            }

            // When the list is still hidden, it is shown anyway if any licence has the
            // AccessStatus compared against on this line.
            var licencjeWgStatusu = LicenseListFromServer.Where(x => x.AccessStatus == "");

            if (licencjeWgStatusu.Any())
            {
                stackPanelWithLicenses.Visibility = Visibility.Visible;
                dockPanelWithLicenses.Visibility = Visibility.Visible;
            }
        }

        private void PokazBrakWolnychLicencji()
        {
            AccountHaveNoFreeLicense = true;
            stackPanelWithLicenses.Visibility = Visibility.Collapsed;
        }

        private void DataGridLicenses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;

            if (dataGrid != null)
            {
                // Row selection is cleared straight away; the licence choice comes from the radio
                // buttons handled by RadioButtonLicense_Checked.
                dataGrid.UnselectAllCells();
            }
        }
        #endregion
        #endregion

        #region LogowaniePoKoncie
        #region OnButtonLogin_Click
        private void ButtonLogin_Click(object sender, RoutedEventArgs e)
        {
            Login();
        }

        private void PasswordBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Login();
            }
        }
        #endregion

        #region Login
        /// <summary>
        /// Validates the fields and logs in. It handles accounts that need their data completed and
        /// accounts that already exist, then stores the account id and links. It updates the
        /// remembered data and moves to the licence-choice step, which starts the fetch; on any
        /// failure it stays on the login step.
        /// </summary>
        private void Login()
        {
            List<account> konta = new List<account>();

            // Stored so that Window_SizeChanged can recentre the window when the next step changes
            // its height.
            poprzedniaWysokoscOkna = this.ActualHeight;

            if (!WalidujDaneLogowania())
            {
                return;
            }

            // The password is trimmed too, so leading or trailing spaces are never sent.
            string userName = UzytkownikTextBox.Text.Trim(),
                   password = PasswordBox.Password.Trim();

            bool zalogowano = false;

            var manager = new AccountManager(ApplicationKind.DRUKI);
            LoginStatus status = manager.Login(userName, password);

            if (status.Status.Success)
            {
                konta = status.Accounts;
                zalogowano = true;
            }
            else if (status.AccountNeddsToBeUpdated)
            {
                // The account list is taken from the status before the completion window runs,
                // even though that window receives the status by ref.
                konta = status.Accounts;

                // Three outcomes are checked in order: the completion window failed, the login
                // status is still unsuccessful, or completion data came back. Only the last one
                // counts as logged in, with the fields replaced by the completed credentials.
                var statusUzupelnienia = manager.DataCompletionWindowShow(ref status, manager, Application.Current.MainWindow);

                if (!statusUzupelnienia.Success)
                {
                    if (!string.IsNullOrEmpty(statusUzupelnienia.Message))
                    {
                        WPFMessages.Error.Show(statusUzupelnienia.Message, statusUzupelnienia.Details, this);
                    }
                }
                else if (!status.Status.Success)
                {
                    if (!string.IsNullOrEmpty(status.Status.Message))
                    {
                        WPFMessages.Error.Show(status.Status.Message, status.Status.Details, this);
                    }
                }
                else if (status.AccountCompletion != null)
                {
                    UzytkownikTextBox.Text = status.AccountCompletion.email;
                    PasswordBox.Password = status.AccountCompletion.password;
                    zalogowano = true;
                }
            }
            else if (status.Accounts != null && status.Accounts.Any())
            {
                // Login failed but accounts exist. If the info window succeeds, the e-mail it
                // returns is put in the field and the password is cleared for a fresh entry.
                var statusInformacji = manager.ShowInfoAboutExistingAccount(status, this, out string emailNewAccountIfExist);

                if (statusInformacji.Success)
                {
                    UzytkownikTextBox.Text = emailNewAccountIfExist;

                    PasswordBox.Password = string.Empty;

                    PasswordBox.Focus();
                }
            }
            else if (!string.IsNullOrEmpty(status.Status.Message))
            {
                WPFMessages.Error.Show(status.Status.Message, this);
            }

            if (!zalogowano)
            {
                TabControlActivationSteps.SelectedItem = TabStepLogin;
                return;
            }

            // Only the first returned account is used; a null or empty list ends the method on the
            // login step.
            var account = konta != null ? konta.FirstOrDefault() : null;

            if (account == null)
            {
                return;
            }

            // This id is what PobierzLicencje uses when the licence-choice tab opens at the end of
            // this method.
            idKonta = account.id;

            if (account.autologinUrls != null)
            {
                this.autologinKonto = account.autologinUrls.autologinKonto;
                this.autologinLicencje = account.autologinUrls.autologinLicencje;
            }

            // Clearing must come before reloading, so that the reload shows either the kept data
            // or the cleared data for a different account.
            WyczyscDaneUzytkownikaLicencjiPoZmianieKonta();
            WczytajZapamietaneDaneUzytkownikaLicencji();

            // Saves or forgets the login data according to the checkbox; a failure is shown but
            // does not stop the move to the next step.
            var linkResult = AktywacjaMechanizmy.LoginSavedDataConfigure(checkBoxRememberLoginData.IsChecked.Value, UzytkownikTextBox.Text.Trim(), PasswordBox.Password, SavedLoginData);

            if(!linkResult.Success)
            {
                WPFMessages.Error.Show(linkResult.Message, linkResult.Details, this);
            }

            TabControlActivationSteps.SelectedItem = TabStepChooseLicense;
        }

        // Usunięcie zapamiętanych danych użytkownika licencji po zalogowaniu na inne konto.
        private void WyczyscDaneUzytkownikaLicencjiPoZmianieKonta()
        {
            // Clears the data only when the user asked to remember it and the login now in the
            // field differs from the saved login; the same account keeps its data.
            if (!SavedUserLicenseData.ZapamietajDaneUzytkowaniaLicencji)
            {
                return;
            }

            if (SavedLoginData.LoginOdszyfrowane == UzytkownikTextBox.Text.Trim())
            {
                return;
            }

            var status = AktywacjaMechanizmy.CleanUserLicenseData(SavedUserLicenseData);

            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
        }
        #endregion
        #endregion

        #region Walidacja danych
        /// <summary>
        /// Pairs each trimmed value with its field label, so a blank or whitespace-only entry
        /// counts as empty. Missing fields are shown in one dialog; an exception also returns
        /// false, with a general error.
        /// </summary>
        private bool WalidujDaneLogowania()
        {
            bool poprawne = true;

            try
            {
                TextBlock komunikat = new TextBlock();

                var pola = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>(UzytkownikTextBox.Text.Trim(), ""),
                    new KeyValuePair<string, string>(PasswordBox.Password.Trim(), "")
                };

                poprawne = SprawdzPola(pola, komunikat);

                if (!poprawne)
                {
                    PokazBledyWalidacji(komunikat);
                }
            }
            catch (Exception ex)
            {
                poprawne = false;

                WPFMessages.Error.Show(Errors.BladWeryfikacjaWprowadzonychDanych, ExceptionExtension.ErrorInfo(ex), this);
            }

            return poprawne;
        }

        /// <summary>
        /// Same pattern as WalidujDaneLogowania, for the first and last name fields used in
        /// activation.
        /// </summary>
        private bool WalidujDaneUzytkownikaLicencji()
        {
            bool poprawne = true;

            try
            {
                TextBlock komunikat = new TextBlock();

                var pola = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>(textBoxUserName.Text.Trim(), ""),
                    new KeyValuePair<string, string>(textBoxUserSurname.Text.Trim(), "")
                };

                poprawne = SprawdzPola(pola, komunikat);

                if (!poprawne)
                {
                    PokazBledyWalidacji(komunikat);
                }
            }
            catch (Exception ex)
            {
                poprawne = false;

                WPFMessages.Error.Show(Errors.BladWeryfikacjaWprowadzonychDanych, ExceptionExtension.ErrorInfo(ex), this);
            }

            return poprawne;
        }

        /// <summary>
        /// Sprawdza, czy pola są wypełnione i buduje komunikat o brakujących polach.
        /// </summary>
        private bool SprawdzPola(List<KeyValuePair<string, string>> pola, TextBlock komunikat)
        {
            // A null or empty list returns true with no message. Each empty value adds two line
            // breaks, the fill-in text and its label in bold. For example, a filled user name and
            // a blank password give false with a single entry.
            bool poprawne = true;

            if (pola != null && pola.Any())
            {
                komunikat.Margin = new Thickness(10);
                komunikat.Inlines.Add(new Run(Errors.BladWeryfikacjaPolaAktywacjaPoczatek));

                foreach (KeyValuePair<string, string> pole in pola)
                {
                    if (string.IsNullOrEmpty(pole.Key))
                    {
                        poprawne = false;

                        komunikat.Inlines.Add(Environment.NewLine);
                        komunikat.Inlines.Add(Environment.NewLine);
                        komunikat.Inlines.Add(new Run(Errors.BladAktywacjaWypelnijPole));

                        Run nazwaPola = new Run(pole.Value) { FontWeight = FontWeights.Bold };
                        komunikat.Inlines.Add(nazwaPola);
                    }
                }
            }

            return poprawne;
        }

        private void PokazBledyWalidacji(TextBlock komunikat)
        {
            // The message window is modal and owned by this window, so the user must close it
            // before going on.
            MessageParameters parametry = new MessageParameters();
            parametry.OwnerWindow = this;
            parametry.WindowType = WindowType.Error;
            parametry.Title = "";
            parametry.MessageContent = komunikat;

            MessageWindow okno = new MessageWindow(parametry);
            okno.ShowDialog();
        }

        private void TextBoxEmail_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // An empty field or a valid address shows nothing; only a non-empty invalid address
            // shows an error, with a field label chosen by trybOkna.
            if (string.IsNullOrEmpty(textBox.Text) || FormatValidator.EmailIsValid(textBox.Text))
            {
                return;
            }

            string nazwaPola = string.Empty;

            if (trybOkna == TrybOknoAktywacja.REJESTRACJA)
            {
                nazwaPola = "";
            }
            else if (trybOkna == TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA)
            {
                nazwaPola = "";
            }

            WPFMessages.Error.Show(string.Format(BazaKontrahentowProject.Teksty.Bledy.Wspolne.NieprawidłowyFormat, nazwaPola), this);
        }
        #endregion

        #region Sekcja odnośników
        private void LinkOpenInBrowser_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;

            if (link != null)
            {
                string adres = link.NavigateUri.ToString();

                if (!string.IsNullOrWhiteSpace(adres))
                {
                    ((ConnectionChecker)Nordazo.InternetConnection.ConnectionChecker.Instance).OpenLinkAddress(adres);
                }
            }

            // Marking the event handled stops the default navigation of the hyperlink.
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;

            if (link != null)
            {
                string adres = link.NavigateUri.ToString();

                if (!string.IsNullOrWhiteSpace(adres))
                {
                    Process.Start(adres);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// AutoLogin do konta użytkownika.
        /// </summary>
        private void LinkAutologinKonto_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Does nothing when the link was never loaded, which is the case before login outside
            // extend mode.
            if (!string.IsNullOrWhiteSpace(autologinKonto))
            {
                Process.Start(autologinKonto);
            }

            e.Handled = true;
        }

        /// <summary>
        /// AutoLogin do listy licencji konta użytkownika.
        /// </summary>
        private void LinkAutologinLicencje_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(autologinLicencje))
            {
                Process.Start(autologinLicencje);
            }

            e.Handled = true;
        }
        #endregion

        #region ClosingWindow
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Closing with Escape still goes through Window_Closing, so it reports success
                // while the finish tab is selected.
                Close();
            }
        }

        // Otwarcie sklepu z licencjami.
        private void ButtonShop_Click(object sender, EventArgs e)
        {
            ((ConnectionChecker)Nordazo.InternetConnection.ConnectionChecker.Instance).OpenLinkAddress(UstawieniaProgram.LinkSklepZamowLicencje);
        }

        private void ButtonFinish_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window also closes it.
            DialogResult = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Covers closing from the finish step by the title bar or Escape, so a completed
            // activation is still reported as true.
            if (TabControlActivationSteps.SelectedItem == TabStepActivationFinish)
            {
                DialogResult = true;
            }
        }
        #endregion

        #region Trwałe usuwanie aktywacji.
        /// <summary>
        /// Returns false when the activation data cannot be written to the registry, after showing
        /// the administrator-rights error; AktywujLicencje then stops.
        /// </summary>
        private bool DeaktywujAplikacje()
        {
            bool status;
            if (!aktywacja.MogeZapisacInformacjeAktywacjaDoRejestru())
            {
                WPFMessages.Error.Show(Errors.AktywacjaRejestrBrakUprawnienAdministratora, Application.Current.MainWindow);

                status = false;
            }
            else
            {
                status = aktywacja.DeaktywacjaAplikacji(false, false);
            }
            return status;
        }
        #endregion

        #region Wysyłanie danych do aktywacji
        private void ButtonActivate_Click(object sender, RoutedEventArgs e)
        {
            ZapiszDaneUzytkownikaIAktywuj();
        }

        private void TextBoxUserSurname_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ZapiszDaneUzytkownikaIAktywuj();
            }
        }

        private void ZapiszDaneUzytkownikaIAktywuj()
        {
            if (WalidujDaneUzytkownikaLicencji())
            {
                AktywujLicencje();
            }
        }

        /// <summary>
        /// In extend mode it first removes the current activation. It then builds the activation
        /// data from the chosen licence and the name fields, and activates by trybOkna. Only when
        /// the activation succeeds and reports isReminded does it save the user data and move to
        /// the finish step.
        /// </summary>
        private void AktywujLicencje()
        {
            bool noError = true;

            if (WindowActivationMode == ActivationWindowOpeningMode.EXTEND_LICENSE)
            {
                noError = DeaktywujAplikacje();
            }

            if (!noError)
            {
                return;
            }

            // Starts as unsuccessful, so a trybOkna matching neither branch returns after showing
            // its error.
            StatusOperacji.Status status = new StatusOperacji.Status(false);

            bool isReminded = false;

            AktywacjaAplikacjiInfo aktywacjaNewInfoJsonAktywacja = new AktywacjaAplikacjiInfo();
            aktywacjaNewInfoJsonAktywacja.Firma = string.Empty;
            // LicenseToActivate must already be set here. It comes from the list, the radio
            // buttons or licenseFromBase.
            aktywacjaNewInfoJsonAktywacja.IdAccess = LicenseToActivate.IdAccess;
            aktywacjaNewInfoJsonAktywacja.AktywacjaLicencjiDane = (new AktywacjaLicencjiDaneStruktura
            {
                Imie = textBoxUserName.Text.Trim(),
                Nazwisko = (textBoxUserSurname.Text.Trim())
            });

            var typOknoOtwcarcia = trybOkna;

            if (typOknoOtwcarcia == TrybOknoAktywacja.REJESTRACJA)
            {
                aktywacjaNewInfoJsonAktywacja.Email = string.Empty;
                aktywacjaNewInfoJsonAktywacja.Imie = string.Empty;
                aktywacjaNewInfoJsonAktywacja.Nazwisko = string.Empty;

                status = aktywacja.Aktywuj(RodzajAktywacji.DARMOWA, aktywacjaNewInfoJsonAktywacja, out isReminded, 0);
            }
            else if (typOknoOtwcarcia == TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA)
            {
                // Commercial activation also sends the trimmed login credentials and the account
                // id obtained at login or from the registry.
                aktywacjaNewInfoJsonAktywacja.Imie = string.Empty;
                aktywacjaNewInfoJsonAktywacja.Nazwisko = string.Empty;
                aktywacjaNewInfoJsonAktywacja.Email = string.Empty;
                aktywacjaNewInfoJsonAktywacja.Uzytkownik = UzytkownikTextBox.Text.Trim();
                aktywacjaNewInfoJsonAktywacja.Haslo = PasswordBox.Password.Trim();

                status = aktywacja.Aktywuj(RodzajAktywacji.KOMERCYJNA, aktywacjaNewInfoJsonAktywacja, out isReminded, idKonta);
            }
            else
            {
                WPFMessages.Error.Show(Errors.BladPrzyciskBrakAkcji, this);
            }

            if (!status.Success)
            {
                return;
            }

            // Even after a successful status, the user data is not saved and the finish step is
            // not shown unless isReminded is true.
            if (!isReminded)
            {
                return;
            }

            // A failure to save the user data is shown, but the move to the finish step still
            // happens.
            status = AktywacjaMechanizmy.SavedUserLicenseDataConfigure(checkBoxRememberUserData.IsChecked.Value, textBoxUserName.Text, textBoxUserSurname.Text, SavedUserLicenseData);

            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }

            DateTime endDateFromLicense = LicenseToActivate.ExpirationDate;
            LicenseEndDate = endDateFromLicense.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyInny);

            ActivatedLicenseKind = RodzajAktywacji.KOMERCYJNA;

            // Recorded before the tab change so that the finish step's new height is recentred.
            poprzedniaWysokoscOkna = this.ActualHeight;

            TabControlActivationSteps.SelectedItem = TabStepActivationFinish;
        }
        #endregion

        #region Wybór licencji z listy uzyskanej z serwera.
        /// <summary>
        /// Ustawienie licencji do aktywacji po zaznaczeniu jej na liście.
        /// </summary>
        private void RadioButtonLicense_Checked(object sender, RoutedEventArgs e)
        {
            ListSelectionLicense_Checked(sender);
        }

        /// <summary>
        /// Ignores senders that are not radio buttons. A null Tag keeps the previous choice, and a
        /// Tag that is not a License sets the choice to null.
        /// </summary>
        private void ListSelectionLicense_Checked(object sender)
        {
            if (!(sender is RadioButton))
            {
                return;
            }

            RadioButton radioButton = sender as RadioButton;
            object tag = radioButton.Tag;

            if (tag != null)
            {
                LicenseToActivate = tag as License;
            }
        }
        #endregion

        #region Zmiana zakładki
        private void TabControlActivationSteps_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a routed event that also bubbles up from selectors inside
                // the tabs, such as the licence grid; only events raised by a TabControl switch
                // steps.
                if (e.OriginalSource is TabControl)
                {
                    wybranaZakladka = (TabItem)TabControlActivationSteps.SelectedItem;

                    if (wybranaZakladka == TabStepChooseLicense)
                    {
                        // Licences are fetched again each time this tab is entered.
                        PobierzLicencje();
                    }

                    if (wybranaZakladka != null)
                    {
                        // The help keyword follows the selected tab; with no tab selected it is
                        // cleared.
                        WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(wybranaZakladka));
                        wybranaZakladka.Focus();
                    }
                    else
                    {
                        WpfHelper.WpfHelper.SetHelpKeyword(this, (string)null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here come mostly from the licence fetch, so they are reported with
                // the licence-download error.
                WPFMessages.Error.Show(Errors.BladPobieranieLicencji, ExceptionExtension.ErrorInfo(ex), this);
            }
        }

        /// <summary>
        /// Moves the window up by half of its height change so it grows evenly up and down. For
        /// example, from 400 to 501 the change 101 becomes 50 after the int cast and halving, so
        /// Top drops by 50; a shrink gives a negative shift and Top grows.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (poprzedniaWysokoscOkna > 0)
            {
                double roznicaWysokosci = this.ActualHeight - poprzedniaWysokoscOkna;
                int przesuniecie = (int)roznicaWysokosci / 2;

                Top = Top - przesuniecie;
            }
        }
        #endregion

        #region Aktywacja licencji niekomercyjnej
        private void ButtonNonCommercial_Click(object sender, RoutedEventArgs e)
        {
            WindowLicenseDifference okno = new WindowLicenseDifference(WindowLicenseDifferencesMode.LICENSE_ACTIVATION)
            {
                Owner = this
            };

            // The non-commercial activation goes ahead only when the differences window returns
            // true.
            Nullable<bool> wynik = okno.ShowDialog();

            if (!wynik.Value)
            {
                return;
            }

            var checkerAktywacja = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Properties.Settings.Default.IdAplikacja);

            // On success the finish step shows the DARMOWA kind; on failure the window stays on
            // the current step.
            if (checkerAktywacja.ActivateNonCommercial())
            {
                ActivatedLicenseKind = RodzajAktywacji.DARMOWA;

                poprzedniaWysokoscOkna = this.ActualHeight;

                TabControlActivationSteps.SelectedItem = TabStepActivationFinish;
            }
        }
        #endregion

        #region Różnice licencji

        private void LinkLicenseDifferences_Click(object sender, RoutedEventArgs e)
        {
            PokazRoznniceLicencji();
        }

        private void PokazRoznniceLicencji()
        {
            WindowLicenseDifference okno = new WindowLicenseDifference(WindowLicenseDifferencesMode.NORMAL)
            {
                Owner = this
            };

            okno.ShowDialog();
        }

        #endregion

        #region Wrócenie do okna logowania
        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            // In extend mode the back button closes the window, since that mode has no login step
            // to return to.
            if (WindowActivationMode == ActivationWindowOpeningMode.EXTEND_LICENSE)
            {
                Close();
            }

            // The choice is cleared so that a later login and fetch start without a stale licence.
            LicenseToActivate = null;

            poprzedniaWysokoscOkna = this.ActualHeight;

            TabControlActivationSteps.SelectedItem = TabStepLogin;
        }
        #endregion

        #region Zwolnienie licencji
        private void ButtonDeactivate_Click(object sender, RoutedEventArgs e)
        {
            // Release needs registry write access; on success the window closes with DialogResult
            // true.
            if (aktywacja.MogeZapisacInformacjeAktywacjaDoRejestru())
            {
                if (aktywacja.DeaktywacjaAplikacji(false, true))
                {
                    DialogResult = true;
                    Close();
                }
            }
            else
            {
                WPFMessages.Error.Show(Errors.AktywacjaRejestrBrakUprawnienAdministratora, this);
            }
        }
        #endregion

        #region Aktywacja Informacje
        /// <summary>
        /// Opens the popup near the cursor, using the cursor position relative to this window and
        /// 20 units above it.
        /// </summary>
        private void OtworzPopup(Popup o, MouseEventArgs p)
        {
            o.IsOpen = true;

            var i = p.GetPosition(this);
            o.HorizontalOffset = i.X;
            o.VerticalOffset = i.Y - 20;
        }

        private void LinkActivationInfo_Click(object sender, RoutedEventArgs e)
        {
            OknoAktywacjaInformacja okno = new OknoAktywacjaInformacja(oknoGlowneAplikacja)
            {
                Owner = this
            };

            okno.ShowDialog();
        }
        #endregion

        #region Zamknięcie okna po odejściu kursora z panelu informacji
        /// <summary>
        /// The popup closes only when the mouse is over neither the header nor the popup, so moving
        /// from the header into the popup keeps it open.
        /// </summary>
        private void ZamknijPopup(StackPanel o, Popup p)
        {
            if (p.IsMouseOver)
            {
                return;
            }

            if (o.IsMouseOver)
            {
                return;
            }

            p.IsOpen = false;
        }

        #endregion

        #region Obsługa kursora nad nagłówkami
        /// <summary>
        /// Each of the three headers pairs with one popup; the header and the popup both run
        /// ZamknijPopup on MouseLeave.
        /// </summary>
        private void StackPanelActivationHeader_MouseEnter(object sender, MouseEventArgs e)
        {
            OtworzPopup(popupActivationInfo, e);
        }

        private void StackPanelActivationHeader_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelActivationHeader, popupActivationInfo);
        }

        private void PopupActivationInfo_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelActivationHeader, popupActivationInfo);
        }

        private void StackPanelLicenseListHeader_MouseEnter(object sender, MouseEventArgs e)
        {
            OtworzPopup(popupLicenseListInfo, e);
        }

        private void StackPanelLicenseListHeader_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelLicenseListHeader, popupLicenseListInfo);
        }

        private void PopupLicenseListInfo_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelLicenseListHeader, popupLicenseListInfo);
        }

        private void StackPanelUserDataHeader_MouseEnter(object sender, MouseEventArgs e)
        {
            OtworzPopup(popupUserData, e);
        }

        private void StackPanelUserDataHeader_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelUserDataHeader, popupUserData);
        }

        private void PopupUserData_MouseLeave(object sender, MouseEventArgs e)
        {
            ZamknijPopup(stackPanelUserDataHeader, popupUserData);
        }
        #endregion
    }
}

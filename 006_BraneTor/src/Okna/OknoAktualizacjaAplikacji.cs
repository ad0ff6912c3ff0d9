/*
 * Shows a WPF dialog that checks for a newer application version, downloads its installer on
 * request and then starts it. The constructor builds an AktualizacjaAplikacji checker around this
 * window; Window_Loaded starts the check, OnCheckForUpdateFinished receives the result and offers
 * the download button, buttonPobierz_Click starts the download with ReportProgress as the progress
 * callback, and OnDownloadInstallerFinished shows either the install button or an error with a
 * link. The window is its own DataContext, so the XAML binds to its notifying properties: the
 * progress fraction, the megabyte texts and the visibility flags. VersionInfo and infoDownload
 * carry state between these steps, so installing relies on a finished download and downloading
 * relies on a finished check.
 */
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Entities;
using ApplicationUpdateChecker.Interfaces;
using BraneTor.Rejestr;
using BraneTor.Teksty;
using Nordazo.InternetConnection;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using WpfAnimatedGif;
using WzoryDrukowUstawienia;
using Informacje = BraneTor.Teksty.Informacje;
using Bledy = BraneTor.Teksty.Bledy;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoAktualizacjaAplikacji.xaml
    /// </summary>
    public partial class OknoAktualizacjaAplikacji : Window, IDisposable, IAktualizacjaCheckAndDownloadWindow, IAktualizacjaCheckWindow, INotifyPropertyChanged
    {
        AktualizacjaAplikacji Aktualizacja;
        /// <summary>
        /// Holds the latest check result and is passed unchanged to the download call, so a
        /// download must follow a check that set it.
        /// </summary>
        AktualizacjaInfo VersionInfo = null;
        /// <summary>
        /// Set by OnDownloadInstallerFinished; its Sciezka is the installer path that
        /// buttonInstaluj_Click runs.
        /// </summary>
        InstallerInfo infoDownload = null;
        bool disposed = false;
        /// <summary>
        /// Installed database version given to the constructor; when it is null, the database
        /// warning in OnCheckForUpdateFinished is skipped.
        /// </summary>
        Version NumerBazyDanych;
        /// <summary>
        /// Once true, ReportProgress ignores every later report, so the window stays on the
        /// animated wait image for the rest of its life.
        /// </summary>
        bool waitImageOnly;

        readonly ObslugaRejestru rejestr = new ObslugaRejestru();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local before the null check means a handler removed between
            // the check and the call can't cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        string _DownloadedDataFormated;
        public string DownloadedDataFormated
        {
            get { return _DownloadedDataFormated; }
            set
            {
                _DownloadedDataFormated = value;
                OnPropertyChanged("DownloadedDataFormated");
            }
        }

        string _DataToDownloadFormated;
        public string DataToDownloadFormated
        {
            get { return _DataToDownloadFormated; }
            set
            {
                _DataToDownloadFormated = value;
                OnPropertyChanged("DataToDownloadFormated");
            }
        }

        double _DataDownloadedValue;
        /// <summary>
        /// Ratio of downloaded to total bytes, set in ReportProgress.
        /// </summary>
        public double DataDownloadedValue
        {
            get { return _DataDownloadedValue; }
            set
            {
                _DataDownloadedValue = value;
                OnPropertyChanged("DataDownloadedValue");
            }
        }

        bool _ShowWaitImage;
        public bool ShowWaitImage
        {
            get { return _ShowWaitImage; }
            set
            {
                // Raises PropertyChanged only on a real change, unlike the text and progress
                // properties, which notify on every set.
                if (_ShowWaitImage != value)
                {
                    _ShowWaitImage = value;

                    OnPropertyChanged("ShowWaitImage");
                }
            }
        }

        bool _ShowDownloadInfo;
        public bool ShowDownloadInfo
        {
            get { return _ShowDownloadInfo; }
            set
            {
                if (_ShowDownloadInfo != value)
                {
                    _ShowDownloadInfo = value;
                    OnPropertyChanged("ShowDownloadInfo");
                }
            }
        }


        /// <summary>
        /// Converts a progress report into bound values. Example: 5,242,880 of 20,971,520 bytes
        /// gives DataDownloadedValue 0.25 and the texts 5.00 and 20.00 (megabytes, two decimals,
        /// current culture).
        /// </summary>
        void ReportProgress(DownloadInfo e)
        {
            try
            {
                if (waitImageOnly)
                    return;

                // A null report or a zero count on either side gives no meaningful ratio, so the
                // window switches to wait-image mode instead.
                if (e != null && e.DownloadedData != 0 && e.DataToDownload != 0)
                {
                    ShowDownloadInfo = true;
                    DataDownloadedValue = ((double)e.DownloadedData / (double)e.DataToDownload);
                    DownloadedDataFormated = string.Format("{0}", ((double)e.DownloadedData / 1024 / 1024).ToString("F2"));
                    DataToDownloadFormated = string.Format("{0}", ((double)e.DataToDownload / 1024 / 1024).ToString("F2"));
                }
                else
                {
                    ShowWaitImageOnly();
                }
            }
            catch
            {
                ShowWaitImageOnly();
            }

        }

        void ShowWaitImageOnly()
        {
            ShowDownloadInfo = false;
            ShowWaitImage = true;
            waitImageOnly = true;
        }

        public OknoAktualizacjaAplikacji(Version databaseVersion)
        {
            InitializeComponent();

            this.DataContext = this;

            // The checker gets this window as its callback target, plus the application and
            // version-info addresses from program settings.
            Aktualizacja = new ApplicationUpdateChecker.AktualizacjaAplikacji((IAktualizacjaCheckWindow)this, UstawieniaProgram.GetApplicationAddress(), (string)UstawieniaProgram.GetVersionInfoAddress());

            // The checkbox starts from the stored registry flag that its Checked and Unchecked
            // handlers write back.
            AutoUpdateSearchCheckBox.IsChecked = rejestr.FlagaDomyslnieWlaczona;

            this.NumerBazyDanych = databaseVersion;
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records that disposal happened; no resources are released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {

                disposed = true;
            }
        }

        private void buttonInstaluj_Click(object sender, RoutedEventArgs e)
        {

            // Sciezka is set only after a download; with an empty path, the click does nothing and
            // the dialog stays open.
            if (!string.IsNullOrEmpty(infoDownload.Sciezka))
            {
                System.Diagnostics.Process.Start(infoDownload.Sciezka);
                // The application exits right after the installer process has been started.
                Application.Current.Shutdown();
            }
        }

        private void buttonPobierz_Click(object sender, RoutedEventArgs e)
        {
            // Hiding the button first keeps a second click from starting another download.
            buttonPobierz.Visibility = System.Windows.Visibility.Collapsed;

            poleInformacja.Text = Informacje.Aktualizacja.InformacjaTrwaPobieranieAktualizacji;

            RenderBufor(contentPobieranie);

            Aktualizacja.PobieranieAktualizacji(VersionInfo, ReportProgress);
        }

        /// <summary>
        /// Puts a fresh Image into the presenter and animates the GIF whose relative URI is stored
        /// in the resources, using ImageBehavior from WpfAnimatedGif; Stretch.None keeps the image
        /// at its native size.
        /// </summary>
        void RenderBufor(ContentPresenter content)
        {
            string path = Properties.Resources.ProgressGif;

            Image image = new Image();
            image.Stretch = Stretch.None;
            content.Content = image;

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(path, UriKind.Relative);
            bitmap.EndInit();

            ImageBehavior.SetAnimatedSource(image, bitmap);
        }

        /// <summary>
        /// Reverses RenderBufor: clears the animated source so the animation stops, then collapses
        /// the presenter. It returns early when nothing was rendered.
        /// </summary>
        void ClosepreviewBufor(ContentPresenter content)
        {
            if (content == null || content.Content == null)
                return;

            System.Windows.Controls.Image image = content.Content as System.Windows.Controls.Image;
            if (image != null)
            {
                ImageBehavior.SetAnimatedSource(image, null);
            }
            content.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void OnCheckForUpdateFinished(AktualizacjaInfo versionInfo)
        {
            // Clears any override cursor, then stores the result for the later download before
            // choosing which message to show.
            Mouse.OverrideCursor = null;

            VersionInfo = versionInfo;

            if (versionInfo != null)
            {
                if (versionInfo.JestBlad)
                {
                    poleInformacja.Text = versionInfo.Blad;
                    return;
                }

                // A result without a path or a version number is treated like a failed check.
                if (versionInfo.Sciezka == null || string.IsNullOrEmpty(versionInfo.Sciezka.Trim()) || versionInfo.NumerWersji == null)
                {
                    poleInformacja.Text = Bledy.Aktualizacja.BladAktualizacjaSprawdzanieDostepnychAktualizacji;
                    return;
                }

                // Example: a remote 2.1 against a running 2.0 compares greater than zero, so the
                // new version and the download button are shown. An equal or older version gives
                // the up-to-date message with the current version.
                if (versionInfo.NumerWersji.CompareTo(AktualizacjaAplikacji.AktualnaWersja) > 0)
                {
                    poleInformacja.Text = Informacje.Aktualizacja.InformacjaAktualizacjaJestNowaWersja;

                    poleInfoNowaWersja.Visibility = System.Windows.Visibility.Visible;
                    poleInfoNowaWersja.Text = versionInfo.NumerWersji.ToString();
                    buttonPobierz.Visibility = System.Windows.Visibility.Visible;

                    // The database warning needs all the versions involved to be known. It appears
                    // only when the update's database version is newer than the installed one, the
                    // configuration points to a named remote server database, and that name is
                    // appended to the warning text.
                    if (NumerBazyDanych != null && versionInfo.WersjaBazyDanychInfo != null && versionInfo.WersjaBazyDanychInfo.NumerWersjiBazyDanych != null)
                    {
                        if (versionInfo.WersjaBazyDanychInfo.NumerWersjiBazyDanych.CompareTo(NumerBazyDanych) > 0)
                        {
                            if (KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych != null)
                            {
                                KonfiguracjaBazyDanych konfiguracjaBazy = KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;

                                if (konfiguracjaBazy.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB && !string.IsNullOrEmpty(konfiguracjaBazy.DatabaseName))
                                {
                                    textBlockWarningDatabaseUpdate.Visibility = System.Windows.Visibility.Visible;
                                    textBlockWarningDatabaseUpdate.Text = string.Concat(Teksty.Ostrzezenia.ProgramAktualizacja.OstrzezenieAktualizacjaPosiadaszStarasBazeZMagazynem, konfiguracjaBazy.DatabaseName, ".");
                                }
                            }
                        }
                    }
                }
                else
                {
                    poleInformacja.Text = string.Format(Informacje.Aktualizacja.InformacjaAktualizacjaMaszNajnowszaWersje, AktualizacjaAplikacji.AktualnaWersja.ToString());
                }
            }
            else
            {
                poleInformacja.Text = Bledy.Aktualizacja.BladAktualizacjaSprawdzanieDostepnychAktualizacji;
            }
        }

        public void OnDownloadInstallerFinished(InstallerInfo info)
        {
            // The wait animation and the progress panel are hidden whatever the outcome, and info
            // is kept so the install button can use its path.
            ClosepreviewBufor(contentPobieranie);

            this.poleInfoNowaWersja.Text = string.Empty;
            this.poleInfoNowaWersja.Visibility = System.Windows.Visibility.Collapsed;
            this.stackPanelDownloadInfo.Visibility = System.Windows.Visibility.Collapsed;

            this.infoDownload = info;

            if (!info.Error)
            {
                try
                {
                    this.poleInformacja.Text = Teksty.Informacje.Aktualizacja.InformacjaAktualizacjaZakonczonePobieranie;

                    this.poleInfoNowaWersja.Text = string.Empty;
                    this.poleInfoNowaWersja.Visibility = System.Windows.Visibility.Collapsed;
                    this.buttonPobierz.Visibility = System.Windows.Visibility.Collapsed;
                    this.buttonInstaluj.Visibility = Visibility.Visible;
                }
                catch (Exception)
                {
                    // If switching the controls fails, the downloaded installer file is deleted; a
                    // failure to delete is ignored.
                    this.poleInformacja.Text = Bledy.Aktualizacja.BladAktualizacjaUruchamianieInstalatora;

                    try
                    {
                        File.Delete(info.Sciezka);
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                // On error, the message is rebuilt from inlines: the error text, a space, a
                // clickable link, then a period. The link navigates to the configured address,
                // while its visible text is a fixed literal.
                Hyperlink hyperlink = new Hyperlink();
                hyperlink.NavigateUri = new Uri(WzoryDrukowUstawienia.Ustawienia.LinkBraneTor);
                hyperlink.RequestNavigate += new RequestNavigateEventHandler(Hyperlink_RequestNavigate);

                Run hyperRunBlad = new Run(Bledy.Aktualizacja.BladAktualizacjaPobieranieAktualizacji);

                this.poleInformacja.Inlines.Clear();
                this.poleInformacja.Inlines.Add(hyperRunBlad);
                hyperlink.Inlines.Clear();
                hyperlink.Inlines.Add(new Run("https://www.vendor.example/pobieranie/installer"));
                this.poleInformacja.Inlines.Add(new Run(" "));
                this.poleInformacja.Inlines.Add(hyperlink);
                this.poleInformacja.Inlines.Add(new Run("."));
            }
        }

        /// <summary>
        /// Opens the link through ConnectionChecker and reports a failure in an error box owned by
        /// this window; the event is marked handled in every case.
        /// </summary>
        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink hyper = sender as Hyperlink;

            if (hyper != null)
            {
                string address = hyper.NavigateUri.ToString();

                StatusOperacji.Status status = ConnectionChecker.Instance.OpenLinkAddress(address);

                if (!status.Success)
                {
                    WPFMessages.Error.Show(string.Concat("Nie udało się otworzyć adresu ", address, "."), this);
                }
            }

            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the check once the window has loaded; VersionInfo holds an empty result until
            // OnCheckForUpdateFinished replaces it.
            this.poleInformacja.Text = Informacje.Aktualizacja.InformacjaAktualizacjaTrwaSprawdzanieDostepnychAktualizacji;
            this.VersionInfo = new AktualizacjaInfo();
            Aktualizacja.SprawdzDostepnaWersje();
        }

        private void buttonZamknij_Click(object sender, RoutedEventArgs e)
        {
            // Closing sets the dialog result to false.
            this.DialogResult = false;
            this.Close();
        }

        private void AutoUpdateSearchCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Each change of the checkbox writes straight to the registry flag that the
            // constructor read the initial state from.
            this.rejestr.FlagaDomyslnieWlaczona = true;
        }

        private void AutoUpdateSearchCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.rejestr.FlagaDomyslnieWlaczona = false;
        }

        /// <summary>
        /// Explicit interface member that gives the checker this window's Dispatcher, through which
        /// work can be run on the UI thread.
        /// </summary>
        Dispatcher IAktualizacjaCheckWindow.Dispatcher
        {
            get { return this.Dispatcher; }
        }
    }
}

/*
 * Fetches company data from the GUS service on a background worker while this window shows
 * progress, then closes itself. The worker starts once the content has rendered: it reads the
 * licence key, waits about half a second while watching for cancellation, checks the connection to
 * the service address and only then requests the data. The outcome is handed back through Status
 * and Response. The cancel link sets OperationCanceled and asks the worker to stop, so the caller
 * reads all three properties after the window closes.
 */
using System;
using System.ComponentModel;
using BraneTor.Kontrolki;
using BraneTor.Properties;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.InternetConnection;
using GUSApiManager;
using GUSApiManager.Enums;
using StatusOperacji;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Interaction logic for WindowGetDataFromGUS.xaml
    /// </summary>
    public partial class WindowGetDataFromGUS
    {
        /// <summary>
        /// Set only when the connection check succeeds and the request has run; otherwise it keeps
        /// whatever it held before.
        /// </summary>
        private GUSApiManager.Entities.Response _response;
        private StatusOperacji.Status _status;

        private string address;
        private string searchValue;
        private SearchByEnum searchBy;

        private AbortingBackgroundWorker _backgroundWorker;
        private bool _operationCanceled;

        public GUSApiManager.Entities.Response Response
        {
            get { return _response; }
            set { _response = value; }
        }

        public Status Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public bool OperationCanceled
        {
            get { return _operationCanceled; }
            set { _operationCanceled = value; }
        }

        public WindowGetDataFromGUS(string address, string searchValue, SearchByEnum searchBy)
        {
            this.InitializeComponent();

            this.searchBy = searchBy;
            this.address = address;
            // Surrounding whitespace is removed before the search value reaches the API, and a
            // null value passes through unchanged.
            this.searchValue = searchValue != null ? searchValue.Trim() : null;
        }

        private void DoWork()
        {
            GUSApiManager.GUSApi gusApi = null;
            GUSApiManager.Entities.Response response = null;
            Status status;
            int sleepTime = 0;
            int maxSleepTime = 500;

            // The activation info is read before the wait, so this runs even when the user cancels
            // straight away.
            var aktywacja = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Settings.Default.IdAplikacja).OdczytajAktywacjaInfo(false);
            string licenceKey = aktywacja.Klucz;

            // Sleeps in 100 ms steps up to 500 ms and checks for cancellation after each step.
            // This is the only place where a cancel request stops the work, and returning here
            // leaves Status and Response unassigned.
            while (sleepTime < maxSleepTime)
            {
                System.Threading.Thread.Sleep(100);
                sleepTime += 100;

                if (_backgroundWorker.CancellationPending)
                {
                    return;
                }
            }

            gusApi = GUSApiManager.GUSApi.GUSApiUsingLicenseKey(address, searchValue, searchBy, ApplicationUsingGUSApi.BraneTor, licenceKey);

            // The service address is probed first; on failure that status is stored and no data
            // request is made.
            status = Nordazo.InternetConnection.ConnectionChecker.Instance.CheckConnection(gusApi.FullAddress);

            if (status.Success)
            {
                status = gusApi.GetDataFromGUS(out response);
            }
            else
            {
                Status = status;
                return;
            }
            
            Status = status;
            Response = response;
        }

        private void WindowGetDataFromGUS_ContentRendered(object sender, EventArgs e)
        {
            // A new worker is created here, and the cancel link relies on this field already being
            // set.
            _backgroundWorker = new AbortingBackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
            {
                DoWork();
            });
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // The window closes itself whether the work finished, failed or was cancelled; the
                // caller tells these apart through Status and OperationCanceled, and a run that
                // threw gets a failed Status with the error's message.
                if (args.Error != null)
                {
                    Status = new Status(false, args.Error.Message);
                }
                this.Close();
            });

            _backgroundWorker.RunWorkerAsync();
        }

        private void hyperlinkClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cancellation is recorded at once, even though the worker only notices it during its
            // initial wait.
            OperationCanceled = true;
            textBlockCancel.Visibility = System.Windows.Visibility.Collapsed;
            textBlockCanceled.Visibility = System.Windows.Visibility.Visible;
            _backgroundWorker.CancelAsync();
        }
    }
}

/*
 * Shows a progress window that runs one VAT status query on a background worker once the window's
 * content is rendered, then closes itself when the worker ends. The API method value picks either
 * a subject search or an account check. Callers read VatStatusResult and OperationCanceled after
 * the window closes. A cancel request takes effect only during the short delay before the query
 * starts.
 */
using CheckingVatStatus;
using CheckingVatStatus.Entitites;
using CheckingVatStatus.Enums;
using CheckingVatStatus.Interfaces;
using CheckingVatStatus.Extensions;
using System;
using System.Windows;
using System.ComponentModel;
using System.Threading;
using BraneTor.Kontrolki;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Interaction logic for WindowCheckingVatStatus.xaml
    /// </summary>
    public partial class WindowCheckingVatStatus : Window
    {
        private AbortingBackgroundWorker _worker;
        #region Properties

        /// <summary>
        /// Set by the cancel link even if the query has already run, so it records the user's
        /// request and not whether the query was skipped.
        /// </summary>
        public bool OperationCanceled { get; private set; } = false;

        private string _searchValue;
        private string _account;
        private DateTime? _raportDate;
        /// <summary>
        /// Assigned on the worker thread in DoWork_Handler. It stays unassigned when the run is
        /// cancelled, or when the API method is neither a search nor an account check.
        /// </summary>
        private VatStatusResult _vatStatusResult;
        public VatStatusResult VatStatusResult
        { 
            get { return _vatStatusResult; }
            private set { _vatStatusResult = value; }
        }
        private VatStatusApiMethod _vatStatusApiMethod;
        private bool _updateSubjectVatStatus;
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Klasa WindowCheckingVatStatus.xaml
        /// </summary>
        /// <param name="searchValue">Wartość szukana: NIP, PESEL, Regon, KRS</param>
        /// <param name="account">Numer rachunku bankowego</param>
        /// <param name="raportDate">Data na jaką sprawdzić status</param>
        /// <param name="vatStatusApiMethod">Rodzaj sprawdzania statusu</param>
        public WindowCheckingVatStatus(string searchValue, string account, DateTime? raportDate, bool updateSubjectVatStatus, VatStatusApiMethod vatStatusApiMethod)
        {
            InitializeComponent();
            _searchValue = searchValue;
            _account = account;
            _raportDate = raportDate;
            _vatStatusApiMethod = vatStatusApiMethod;
            _updateSubjectVatStatus = updateSubjectVatStatus;
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            InitializeBackgroundWorker();

            // Run the BackgroundWorker when the content of this Window is rendered.
            _worker.RunWorkerAsync();
        }
        #endregion Constructor

        #region Methods

        private void InitializeBackgroundWorker()
        {
            // Dostosowanie właściwości BackgroundWorker
            _worker = new AbortingBackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(DoWork_Handler);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted_Handler);
            // HyperlinkCancel_Click calls CancelAsync, which relies on this flag. A standard
            // BackgroundWorker throws InvalidOperationException from CancelAsync when the flag is
            // false.
            _worker.WorkerSupportsCancellation = true;
            _worker.WorkerReportsProgress = true;
        }

        void DoWork_Handler(object sender, DoWorkEventArgs e)
        {
            // Waits up to 500 ms in 100 ms steps so a cancel can arrive before the query.
            // waitedTime takes the values 0, 100, 200, 300 and 400, giving five sleeps, and a
            // cancel is noticed within about 100 ms.
            int waitTime = 500;
            for (var waitedTime = 0; waitedTime < waitTime; waitedTime += 100)
            {
                if (_worker.CancellationPending)
                    break;
                else
                    Thread.Sleep(100);
            }

            // Checked again because a cancel can arrive during the last sleep. Once the query
            // below starts, the flag is not read again.
            if (!_worker.CancellationPending)
            {
                if (_vatStatusApiMethod.IsSearchingSubject())
                    VatStatusResult = VatStatus.CheckSubjectVatStatus(_searchValue, _raportDate, _vatStatusApiMethod, _updateSubjectVatStatus, ProductServerAddressManager.Instance, this);
                else if (_vatStatusApiMethod.IsCheckingAccount())
                    VatStatusResult = VatStatus.CheckSubjectAccountStatus(_searchValue, _account, _raportDate, _vatStatusApiMethod, _updateSubjectVatStatus, ProductServerAddressManager.Instance);
            }
        }

        void RunWorkerCompleted_Handler(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether the work finished or was cancelled, so the window closes in both cases.
            this.Close();
        }

        private void HyperlinkCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the request flag. The label swap gives instant feedback while DoWork
            // notices the flag at its next check.
            _worker.CancelAsync();
            this.textBlockCancel.Visibility = System.Windows.Visibility.Collapsed;
            textBlockCanceled.Visibility = System.Windows.Visibility.Visible;
            OperationCanceled = true;
        }
        #endregion Methods
    }
}

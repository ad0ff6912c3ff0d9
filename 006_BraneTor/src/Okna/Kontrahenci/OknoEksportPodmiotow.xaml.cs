/*
 * Runs an export of the subject base to an XLS file on a BackgroundWorker while this window shows
 * its progress and lets the user abort it. The start button checks the format, asks for a target
 * path and hands that path to the worker as its argument. DoWork passes the worker itself to the
 * exporter, which reports progress back to ProgressChanged. RunWorkerCompleted reports success or
 * failure and closes the window. Aborting by button only requests cancellation, while closing
 * during a run asks first and, if confirmed, requests cancellation and lets the close go ahead.
 */
using System;
using System.ComponentModel;
using BazaKontrahentowProject.Enums;
using ExceptionExtensionProject;
using WPFMessages;
using WPFMessages.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using BazaKontrahentowProject.Export;
using BazaKontrahentowProject.Teksty;
using Bledy = BazaKontrahentowProject.Teksty.Bledy;
using Informacje = BazaKontrahentowProject.Teksty.Informacje;
using Pytania = BazaKontrahentowProject.Teksty.Pytania;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoEksportPodmiotow.xaml
    /// </summary>
    public partial class OknoEksportPodmiotow
    {
        /// <summary>
        /// Created anew on each start and null until the first export begins, which the abort and
        /// closing handlers check for.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        private readonly BazaPodmiotowFormatEksportu _formatEksportu;

        public OknoEksportPodmiotow(BazaPodmiotowFormatEksportu formatEksportu)
        {
            InitializeComponent();
            _formatEksportu = formatEksportu;
        }

        private void buttonStartClick(object sender, RoutedEventArgs e)
        {
            // Only XLS is handled; any other format stops here with an error before a file is
            // chosen.
            if(_formatEksportu != BazaPodmiotowFormatEksportu.XLS)
            {
                WPFMessages.Error.Show(Bledy.Eksport.NieobslugiwanyFormatEksportu, this);
                return;
            }

            using (var saveFileDialog = new SaveFileDialog { Filter = Tekst.XlsFilter })
            {
                // Cancelling the dialog or an empty file name leaves the window open with nothing
                // started.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(saveFileDialog.FileName))
                    return;

                try
                {
                    this._backgroundWorker = new BackgroundWorker();
                    this._backgroundWorker.DoWork += DoWork;
                    this._backgroundWorker.WorkerSupportsCancellation = true;
                    this._backgroundWorker.WorkerReportsProgress = true;
                    this._backgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
                    this._backgroundWorker.ProgressChanged += ProgressChanged;

                    // Handlers are attached before RunWorkerAsync so no event is missed; the
                    // buttons flip only after the worker has started, so a failure to start goes
                    // to the catch, which closes the window.
                    this._backgroundWorker.RunWorkerAsync(saveFileDialog.FileName);
                    this.buttonStart.IsEnabled = false;
                    this.buttonPrzerwij.IsEnabled = true;
                }
                catch (Exception exception)
                {
                    Error.Show(Bledy.Eksport.ZapisPliku, exception.ErrorInfo(), this);
                    Close();
                }
            }
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clearing first means a report without a string user state leaves the task line empty
            // instead of showing the previous task; a percentage of 40 shows as 40%.
            this.zadanieTextBlock.Text = string.Empty;
            this.pasekPostepu.Value = e.ProgressPercentage;
            if (e.UserState != null)
                this.zadanieTextBlock.Text = e.UserState as string;
            this.procentTextBlock.Text = String.Format("{0}%", e.ProgressPercentage);
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = EksportBazyPodmiotow.EksportujDoXls(e.Argument as string, sender as BackgroundWorker);
            // The worker's run is reported as cancelled only when a cancellation was asked for.
            e.Cancel = (sender as BackgroundWorker).CancellationPending;
        }

        private void RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is tested first and Error before Result, because reading Result on a
            // cancelled or failed run throws; a finished run counts as successful only when the
            // exporter returned true.
            if (e.Cancelled || (e.Error == null && e.Result != null && (bool)e.Result))
            {
                // If the window was closed during the export it is no longer loaded, so the
                // message is skipped.
                if (IsLoaded)
                    Information.Show(Informacje.Eksport.EksportZakonczony, this);
            }
            else
            {
                Error.Show(Bledy.Eksport.ZapisPliku, this);
            }
            Close();
        }

        private void windowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a running export needs confirmation; otherwise the window closes at once.
            if (this._backgroundWorker != null && this._backgroundWorker.IsBusy)
            {
                if (Question.Show(Pytania.Eksport.CzyChceszPrzerwac, this).ResponseEnum != ResponseEnum.Yes)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Confirming lets the close proceed and only asks the worker to stop;
                    // RunWorkerCompleted still runs later.
                    this._backgroundWorker.CancelAsync();
                }
            }
        }

        private void przerwijButtonClick(object sender, RoutedEventArgs e)
        {
            if (Question.Show(Pytania.Eksport.CzyChceszPrzerwac, this).ResponseEnum == ResponseEnum.Yes)
            {
                // Before any export has started there is no worker to cancel.
                if (this._backgroundWorker == null)
                    return;

                this._backgroundWorker.CancelAsync();
            }
        }

        private void windowLoaded(object sender, RoutedEventArgs e)
        {
            // Without an owner the window keeps its own icon.
            if (Owner != null)
                Icon = Owner.Icon;
        }

        private void OknoEksportPodmiotow_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Close goes through windowClosing, so Escape during an export asks for confirmation
            // too.
            if (e.Key == Key.Escape)
                Close();
        }
    }
}

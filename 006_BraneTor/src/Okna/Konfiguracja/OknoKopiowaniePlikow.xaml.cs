/*
 * Copies a source folder into a target folder on a background worker while a progress window is
 * shown. Before copying, the current target contents are copied into a new GUID-named temporary
 * folder as a backup. On a worker error or a cancellation, the backup is copied back over the
 * target. The temporary folder is deleted when the window finally closes. Directories and files
 * that the main copy newly creates are recorded for callers in CreatedDirectories and
 * CreatedFiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;
using ExceptionExtensionProject;
using StatusOperacji;
using System.IO;
using FileLockerProject;
using System.Windows.Threading;
using BraneTor.Kontrolki;

namespace BraneTor.Okna.Konfiguracja
{
    /// <summary>
    /// Interaction logic for OknoKopiowaniePlikow.xaml
    /// </summary>
    public partial class OknoKopiowaniePlikow : Window
    {
        private String sourcePath;
        private String targetPath;
        private Boolean deleteOldFiles;
        private AbortingBackgroundWorker backgroundworker;
        /// <summary>
        /// Set to true only by the cancellation branch of the completion handler, so callers can
        /// tell a cancel apart from a failure.
        /// </summary>
        private Boolean operationCanceled;
        private Status operationStatus;
        /// <summary>
        /// Only new paths from the main source-to-target copy are added here; the backup and
        /// rollback passes never add entries.
        /// </summary>
        private List<String> _CreatedDirectories;
        private List<String> _CreatedFiles;
        /// <summary>
        /// Stays null until StartCopyFolder runs, which is why DeleteTempFolder checks for null or
        /// empty first.
        /// </summary>
        private String tempFolderPath;

        public Boolean OperationCanceled
        {
            get { return operationCanceled; }
            set { operationCanceled = value; }
        }

        public Status StatusOperacji
        {
            get { return operationStatus; }
            set { operationStatus = value; }
        }

        public List<String> CreatedDirectories {
            get { return _CreatedDirectories; }
            set { _CreatedDirectories = value; }
        }

        public List<String> CreatedFiles
        {
            get { return _CreatedFiles; }
            set { _CreatedFiles = value; }
        }

        /// <summary>
        /// The lists and the status exist before the worker starts, and InitializeComponent runs
        /// first because the progress handlers touch controls. The copy begins as soon as the
        /// window is constructed.
        /// </summary>
        public OknoKopiowaniePlikow(String sourcePath, String targetPath, Boolean deleteOldFiles)
        {
            this.StatusOperacji = new Status(true);
            this.CreatedDirectories = new List<string>();
            this.CreatedFiles = new List<string>();
            this.sourcePath = sourcePath;
            this.deleteOldFiles = deleteOldFiles;
            this.targetPath = targetPath;
            // rysuj okno
            this.InitializeComponent();
            // ustaw parametry BackgroundWorkera
            this.backgroundworker = new AbortingBackgroundWorker();
            this.backgroundworker.WorkerReportsProgress = true;
            this.backgroundworker.WorkerSupportsCancellation = true;
            // przypisz eventy BackgroundWorkera
            this.backgroundworker.DoWork += backgroundworker_DoWork;
            this.backgroundworker.ProgressChanged += backgroundworker_ProgressChanged;
            this.backgroundworker.RunWorkerCompleted += backgroundworker_RunWorkerCompleted;
            // uruchom kopiowanie
            this.backgroundworker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. If the source folder is missing, the target is still created
        /// but nothing is copied.
        /// </summary>
        void backgroundworker_DoWork(object sender, DoWorkEventArgs e)
        {
            // stwórz docelowy folder kopiowania jeżeli nie istnieje
            if (Directory.Exists(this.targetPath) == false)
            {
                Directory.CreateDirectory(this.targetPath);
            }
            if (Directory.Exists(this.sourcePath) == false)
            {
                return;
            }
            // wykonaj kopię zapasową folderu docelowego
            Status stat = StartCopyFolder(e);
            // A backup failure stores its status and requests cancellation, then returns before
            // any source file touches the target.
            if (!stat.Success)
            {
                this.StatusOperacji = stat;
                this.backgroundworker.CancelAsync();
                return;
            }
            // wykonuj kopiowanie folderu
            Wykonaj(this.sourcePath, this.targetPath, false, e);
        }

        /// <summary>
        /// Copies the subdirectories, then the files, from sourcePath into targetPath. When
        /// udajPrzeniesienie is true, nothing is recorded in the Created lists. A null e turns off
        /// both progress reporting and cancellation checks, which is how Rollback runs.
        /// </summary>
        void Wykonaj(String sourcePath, String targetPath, Boolean udajPrzeniesienie, DoWorkEventArgs e)
        {
            // The status text belongs to the UI thread, so it is set through the dispatcher rather
            // than directly from the worker thread.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                this.textBlockPercent.Visibility = Visibility.Visible;
                if (udajPrzeniesienie)
                {
                    this.textBlockStatus.Text = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(85490);
                }
                else
                {
                    this.textBlockStatus.Text = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(85452);
                }
            }), new object[0]);
            String[] subdirectories = DrukProgramMechanizmy.GetDirectoriesList(sourcePath);
            String[] files = DrukProgramMechanizmy.GetFilesList(sourcePath);
            // The total counts directories and files together; the target is created only when
            // there is at least one item, so an empty source leaves no new folder.
            Int32 plikowRazem = (files.Length + subdirectories.Length);
            if (plikowRazem > 0)
            {
                if (Directory.Exists(targetPath) == false)
                {
                    Directory.CreateDirectory(targetPath);
                }
            }
            Int32 plikowWykonano = 0;
            foreach (string dirs in subdirectories)
            {
                // The target path is built by substring replacement: with source C:\a and target
                // D:\b, C:\a\sub becomes D:\b\sub.
                String targetPathDirs = dirs.Replace(sourcePath, targetPath);
                if (Directory.Exists(targetPathDirs) == false)
                {
                    Directory.CreateDirectory(targetPathDirs);
                    if (!udajPrzeniesienie)
                    {
                        CreatedDirectories.Add(targetPathDirs);
                    }
                }
                plikowWykonano++;
                if (e != null)
                {
                    // Each item counts as one step. With 3 directories and 1 file, the total is 4,
                    // so the first directory reports 100*1/4 = 25.
                    this.backgroundworker.ReportProgress(100 * plikowWykonano / plikowRazem);
                }
                // Cancellation is checked only between items, so the item in progress always
                // finishes.
                if (e != null && this.backgroundworker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
            foreach (String file in files)
            {
                String targetFileName = file.Replace(sourcePath, targetPath);
                // Existence is tested before File.Copy overwrites, so only files that were absent
                // before the copy are recorded as created.
                Boolean nowyPlik = false;
                if (File.Exists(targetFileName) == false)
                {
                    nowyPlik = true;
                }
                File.Copy(file, targetFileName, true);
                if (nowyPlik && !udajPrzeniesienie)
                {
                    CreatedFiles.Add(targetFileName);
                }
                plikowWykonano++;
                if (e != null)
                {
                    this.backgroundworker.ReportProgress(100 * plikowWykonano / plikowRazem);
                }
                if (e != null && this.backgroundworker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Copy failures here are turned into a failed Status instead of escaping, so DoWork can
        /// stop before the main copy begins.
        /// </summary>
        private Status StartCopyFolder(DoWorkEventArgs e)
        {
            Status status = new Status(true);
            try
            {
                // utwórz folder tymczasowy
                this.tempFolderPath = System.IO.Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                // na kopiach pracuj tak jakby to było przenoszenie
                Wykonaj(targetPath, this.tempFolderPath, true, e);
            }
            catch (Exception exc)
            {
                // walnęła jakaś operacja kopiowania
                status.Success = false;
                status.Message = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(58238); //"Wystąpił błąd podczas wykonywania kopii plików."
                status.Details = exc.ErrorInfo();
            }
            return status;
        }

        /// <summary>
        /// Copies the backup back over the target without progress or cancel checks, because e is
        /// null. Any exception is returned in the Status instead of being thrown.
        /// </summary>
        private Status Rollback()
        {
            Status status = new Status(true);
            try
            {
                if (Directory.Exists(this.tempFolderPath))
                {
                    // cofnij operację kopiowania skoro już tu docierasz
                    Wykonaj(this.tempFolderPath, this.targetPath, false, null);
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                status.Message = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(58238); //"Wystąpił błąd podczas wykonywania kopii plików."
                status.Details = exc.ErrorInfo();
            }
            return status;
        }

        void backgroundworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // raportuj progress
            this.progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after DoWork ends. An exception thrown from the main copy arrives here as e.Error.
        /// </summary>
        void backgroundworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Status stat;
            if (e.Error != null)
            {
                stat = new Status(false);
                stat.Details = e.Error.Message;
                stat.Message = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(58314);
                this.StatusOperacji = stat;
                // The rollback runs after the failure status is stored, and before the dialog
                // result is set and the window is closed.
                Rollback();
                this.DialogResult = false;
                this.Close();
            }
            else if(e.Cancelled)
            {
                stat = new Status(false);
                stat.Message = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(58398);
                this.StatusOperacji = stat;
                Rollback();
                this.OperationCanceled = true;
                this.Close();
            }
            else
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Exceptions are swallowed, so a backup that cannot be removed never blocks closing the
        /// window.
        /// </summary>
        void DeleteTempFolder()
        {
            try
            {
                if (String.IsNullOrEmpty(this.tempFolderPath) == false)
                {
                    if (Directory.Exists(this.tempFolderPath))
                    {
                        // Files are unlocked through FileLocker before the recursive delete of the
                        // backup folder.
                        FileLocker.Instancja.UnlockLockedFiles(this.tempFolderPath);
                        Directory.Delete(this.tempFolderPath, true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Only requests cancellation; the worker stops at its next check between items, and the
        /// completion handler then rolls back.
        /// </summary>
        void Buttonzapisz_Click(object sender, RoutedEventArgs e)
        {
            backgroundworker.CancelAsync();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing while the copy runs is refused and turned into a cancel request. The
            // completion handler closes the window again, and that later close goes on to the
            // cleanup below once the worker no longer reports busy.
            if (this.backgroundworker.IsBusy == true)
            {
                this.backgroundworker.CancelAsync();
                e.Cancel = true;
                return;
            }
            // The backup folder is removed only on a close that is allowed to go ahead, after any
            // rollback has already used it.
            DeleteTempFolder();
        }
    }
}

/*
 * Runs the download, extraction and checksum check of a dated flat file, and shows each stage to a
 * WPF view through change-notifying properties. FlatFileDownloading resolves a date, builds a
 * download link and checks the connection. It then either downloads a .7z archive or, when a
 * same-dated .json already exists, goes straight to checksum verification. Callbacks chain the
 * stages: DownloadUpdateInfo hands a finished archive to PrepareFlatFile, ExtractionUpdateInfo
 * starts verification once extraction finishes, and ChecksumVerificationUpdateInfo sets the final
 * flags or restarts the download. One CancellationTokenSource is shared by all stages and is
 * cancelled when the window closes or an error is reported.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Enums;
using CheckingVatStatus.FlatFileVerification.Extensions;
using CheckingVatStatus.FlatFileVerification.Helpers;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using CyvoLin;
using Nordazo.InternetConnection;
using Nordazo.WpfCommandsApi;
using KonfiguracjaUzytkownikaProjekt;
using StatusOperacji;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Input;
using WPFMessages;
using Windows = System.Windows;

namespace CheckingVatStatus.FlatFileVerification.ViewModels
{
    public class DownloadFlatFileViewModel : BaseViewModel, Interfaces.IDownloadFlatFileViewModel
    {
        /// <summary>
        /// Created anew on each FlatFileDownloading call and passed to the downloader, extractor
        /// and verifier, so one Cancel stops whichever stage is running; ViewWindowClosed and
        /// InformAboutErrorPreparingFlatFile cancel it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private double _extractingPercentageRead;
        /// <summary>
        /// Current stage shown by the view: DOWNLOADING_FILE, then EXTRACTING_FILE, then
        /// VERIFICATING_CHECKSUM.
        /// </summary>
        private PrepareFlatFileProcessKind _prepareFlatFileProcess;
        private string _extractedFileName;
        private string _extractedFileSizeFormated;
        private string _processDescription;
        private bool _showDownloadInfoProgress;
        private double _dataDownloadedValue;
        private string _downloadedDataFormated;
        private bool _flatFileWasDownloaded;
        private bool _flatFileIsUpToDate;
        private string _dataToDownloadFormated;
        private bool _flatFileisReady;
        private bool _showButtonForDownloadFlatFile;
        private bool _preparingFlatFileIsInProgress;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The sender is passed explicitly; every setter in this class passes this.
        /// </summary>
        private void NotifyPropertyChanged(Object sender, String propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Like every setter below, this raises PropertyChanged only when the value actually
        /// changes, so assigning an equal value causes no binding refresh.
        /// </summary>
        public double ExtractingPercentageRead
        {
            get => _extractingPercentageRead;
            set
            {
                if (_extractingPercentageRead != value)
                {
                    _extractingPercentageRead = value;

                    NotifyPropertyChanged(this, nameof(ExtractingPercentageRead));
                }
            }
        }

        public PrepareFlatFileProcessKind PrepareFlatFileProcess
        {
            get => _prepareFlatFileProcess;
            set
            {
                if (_prepareFlatFileProcess != value)
                {
                    _prepareFlatFileProcess = value;

                    NotifyPropertyChanged(this, nameof(PrepareFlatFileProcess));
                }
            }
        }

        public string ExtractedFileName
        {
            get => _extractedFileName;
            set
            {
                if (_extractedFileName != value)
                {
                    _extractedFileName = value;

                    NotifyPropertyChanged(this, nameof(ExtractedFileName));
                }
            }
        }

        public string ExtractedFileSizeFormated
        {
            get => _extractedFileSizeFormated;
            set
            {
                if (_extractedFileSizeFormated != value)
                {
                    _extractedFileSizeFormated = value;

                    NotifyPropertyChanged(this, nameof(ExtractedFileSizeFormated));
                }
            }
        }

        public string ProcessDescription
        {
            get => _processDescription;
            set
            {
                if (_processDescription != value)
                {
                    _processDescription = value;

                    NotifyPropertyChanged(this, nameof(ProcessDescription));
                }
            }
        }

        public bool ShowDownloadInfoProgress
        {
            get => _showDownloadInfoProgress;
            set
            {
                if(_showDownloadInfoProgress != value)
                {
                    _showDownloadInfoProgress = value;

                    NotifyPropertyChanged(this, nameof(ShowDownloadInfoProgress));
                }
            }
        }

        /// <summary>
        /// Download progress as a fraction from 0 to 1, not a percentage; see DownloadUpdateInfo.
        /// </summary>
        public double DataDownloadedValue
        {
            get => _dataDownloadedValue;
            set
            {
                if(_dataDownloadedValue != value)
                {
                    _dataDownloadedValue = value;

                    NotifyPropertyChanged(this, nameof(DataDownloadedValue));
                }
            }
        }

        public string DownloadedDataFormated
        {
            get => _downloadedDataFormated;
            set
            {
                if(_downloadedDataFormated != value)
                {
                    _downloadedDataFormated = value;

                    NotifyPropertyChanged(this, nameof(DownloadedDataFormated));
                }
            }
        }

        public bool FlatFileWasDownloaded
        {
            get => _flatFileWasDownloaded;
            set
            {
                if (_flatFileWasDownloaded != value)
                {
                    _flatFileWasDownloaded = value;

                    NotifyPropertyChanged(this, nameof(FlatFileWasDownloaded));
                }
            }
        }

        public bool FlatFileIsUpToDate
        {
            get => _flatFileIsUpToDate;
            set
            {
                if (_flatFileIsUpToDate != value)
                {
                    _flatFileIsUpToDate = value;

                    NotifyPropertyChanged(this, nameof(FlatFileIsUpToDate));
                }
            }
        }

        public string DataToDownloadFormated
        {
            get => _dataToDownloadFormated;
            set
            {
                if (_dataToDownloadFormated != value)
                {
                    _dataToDownloadFormated = value;

                    NotifyPropertyChanged(this, nameof(DataToDownloadFormated));
                }
            }
        }

        public bool FlatFileIsReady
        {
            get => _flatFileisReady;
            set
            {
                if (_flatFileisReady != value)
                {
                    _flatFileisReady = value;

                    NotifyPropertyChanged(this, nameof(FlatFileIsReady));
                }
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand. Both download commands
        /// pass a null date, so the current date from the server or local system is used; the Again
        /// variant skips the check for an already downloaded file.
        /// </summary>
        public ICommand ViewWindowClosedCommand => new RelayCommand(param => ViewWindowClosed());

        public ICommand DownloadFlatFileCommand => new RelayCommand(param => FlatFileDownloading(null));

        public ICommand DownloadFlatFileAgainCommand => new RelayCommand(param => FlatFileDownloading(null, true));

        public bool ShowButtonForDownloadFlatFile
        {
            get => _showButtonForDownloadFlatFile;
            set
            {
                if (_showButtonForDownloadFlatFile != value)
                {
                    _showButtonForDownloadFlatFile = value;

                    NotifyPropertyChanged(this, nameof(ShowButtonForDownloadFlatFile));
                }
            }
        }

        public bool PreparingFlatFileIsInProgress
        {
            get => _preparingFlatFileIsInProgress;
            set
            {
                if (_preparingFlatFileIsInProgress != value)
                {
                    _preparingFlatFileIsInProgress = value;

                    NotifyPropertyChanged(this, nameof(PreparingFlatFileIsInProgress));
                }
            }
        }

        /// <summary>
        /// Set to the expected &lt;flatFilesPath&gt;/&lt;yyyyMMdd&gt;.json path once the connection
        /// check passes, before any download, so it holds that path even if a later stage fails.
        /// </summary>
        public string FlatFileLocation { get; set; }

        /// <summary>
        /// Null-conditional, so closing the window before any download has started does nothing.
        /// </summary>
        private void ViewWindowClosed()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// True only when the file exists and its name without extension equals the date as year
        /// plus zero-padded month and day, e.g. month 3 becomes "03", matching the yyyyMMdd name
        /// built in FlatFileDownloading.
        /// </summary>
        private bool CheckIfUpToDateFlatFileWasDownloaded(string filePath, DateTime currentDate)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            string currentDateFormatted = $"{currentDate.Year}{currentDate.Month:00}{currentDate.Day:00}";

            string fileName = Path.GetFileNameWithoutExtension(filePath);

            return currentDateFormatted.Equals(fileName);
        }

        /// <summary>
        /// Resets the view to the downloading stage and clears the result flags of any earlier run;
        /// only FlatFileIsReady goes through the dispatcher here.
        /// </summary>
        private void ConfigureUiForDownloading()
        {
            ShowButtonForDownloadFlatFile = false;
            ShowDownloadInfoProgress = false;
            PrepareFlatFileProcess = PrepareFlatFileProcessKind.DOWNLOADING_FILE;
            ProcessDescription = GettingFlatFileMessages.DownloadingDescritpion;
            FlatFileIsUpToDate = false;
            FlatFileWasDownloaded = false;
            SetFlatFileIsReady(false);
        }

        /// <summary>
        /// Non-forced run: an existing file for the date is reused after a checksum check instead
        /// of being downloaded again.
        /// </summary>
        public void FlatFileDownloading(DateTime? date)
        {
            FlatFileDownloading(date, false);
        }

        /// <summary>
        /// Entry point of the whole chain; this method only starts the first stage, and the rest
        /// continues in the callbacks passed to the downloader and verifier.
        /// </summary>
        public void FlatFileDownloading(DateTime? date, bool downloadFlatFileAgain)
        {
            try
            {
                ConfigureUiForDownloading();

                // Replaces the source with a fresh one, so a token cancelled in an earlier run
                // does not stop this run.
                _cancellationTokenSource = new CancellationTokenSource();

                FlatFileDownloader flatFileDownloader = new FlatFileDownloader();

                // A null date means today as reported by the server, or by the local system.
                if (!date.HasValue)
                {
                    date = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime;
                }

                string flatFilesPath = KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath();

                // The folder must exist before it is cleared or written to below.
                if (!Directory.Exists(flatFilesPath))
                {
                    Directory.CreateDirectory(flatFilesPath);
                }

                string downloadUrl = null;

                var downloadLinkInfo = GetDownloadLinkBasedOnCurrentDate(date);

                if (downloadLinkInfo.Status.Success)
                {
                    downloadUrl = downloadLinkInfo.Link;

                    // Connectivity is tested against the actual download URL, not a generic host.
                    var connectionStatus = ConnectionChecker.Instance.CheckConnection(downloadUrl);

                    if (connectionStatus.Success)
                    {
                        string currentDateAsText = $"{date.Value:yyyyMMdd}";

                        bool currentFileWasDownloaded = false;

                        string flatFileFilePath = Path.Combine(flatFilesPath, currentDateAsText + ".json");

                        FlatFileLocation = flatFileFilePath;

                        // The existing-file check runs only for a non-forced run; a forced run
                        // always downloads.
                        if (!downloadFlatFileAgain)
                        {
                            currentFileWasDownloaded = CheckIfUpToDateFlatFileWasDownloaded(flatFileFilePath, date.Value);
                        }

                        if (!currentFileWasDownloaded)
                        {
                            // The archive is saved in the same folder under the same date name,
                            // with a .7z extension.
                            string compressedFilePath = Path.Combine(flatFilesPath, currentDateAsText + ".7z");

                            // Clear runs before the download starts, so it cannot touch the
                            // archive about to be written.
                            new DirectoryInfo(flatFilesPath).Clear();

                            // Progress, completion and failure of the download all arrive through
                            // DownloadUpdateInfo.
                            flatFileDownloader.DownloadFlatFile(DownloadUpdateInfo, downloadUrl, compressedFilePath, _cancellationTokenSource.Token);
                        }
                        else
                        {
                            // An existing file skips download and extraction. With DOWNLOAD_AGAIN,
                            // a checksum failure makes ChecksumVerificationUpdateInfo start a
                            // forced download.
                            ConfigureUiForCheckingChecksum();

                            FlatFileChecksumVerificator flatFileChecksumVerificator = new FlatFileChecksumVerificator();

                            flatFileChecksumVerificator.FlatFileVerifyChecksum(ChecksumVerificationUpdateInfo,
                                                                               currentDateAsText,
                                                                               true, 
                                                                               ChecksumFailedActionKind.DOWNLOAD_AGAIN,
                                                                               _cancellationTokenSource.Token);
                        }
                    }
                    else
                    {
                        // No connection: the user is offered a date picker seeded with the current
                        // date. Choosing a date restarts the whole process for that date as a
                        // non-forced run; cancelling shows the download button again.
                        CheckingVatStatus.Windows.WindowPickDate windowPickDate = new CheckingVatStatus.Windows.WindowPickDate(date.Value)
                        {
                            Owner = ParentWindow
                        };

                        if (windowPickDate.ShowDialog().Value)
                        {
                            FlatFileDownloading(windowPickDate.SelectedDate);
                        }
                        else
                        {
                            ShowButtonForDownloadFlatFile = true;
                        }
                    }
                }
                else
                {
                    // Link creation failed, so no connection check or download is attempted.
                    Error.Show(GettingFlatFileMessages.CreateLinkError, downloadLinkInfo.Status.Message, ParentWindow);
                }
            }
            catch (Exception ex)
            {
                // Catches failures up to the point where a stage is started, e.g. folder creation
                // or the date lookup.
                Error.Show(GettingFlatFileMessages.DownloadingError, ex.ErrorInfo(), ParentWindow);
            }
        }

        /// <summary>
        /// Turns an exception from DownloadLinkCreator into a failed Status with the error text.
        /// The date must have a value; FlatFileDownloading fills a null date before calling.
        /// </summary>
        private DownloadLinkInfo GetDownloadLinkBasedOnCurrentDate(DateTime? currentDateTime)
        {
            Status status = new Status(true);

            string downloadUrl;

            try
            {
                downloadUrl = DownloadLinkCreator.CreateLinkUsingDate(currentDateTime.Value);
            }
            catch(Exception ex)
            {
                status.Success = false;
                status.Message = ex.ErrorInfo();

                return new DownloadLinkInfo(status);
            }

            return new DownloadLinkInfo(status, downloadUrl);
        }

        /// <summary>
        /// The argument is inverted: finished true sets PreparingFlatFileIsInProgress to false.
        /// Dispatcher.Invoke runs the change synchronously on the UI thread, so these helpers can
        /// be called from callbacks on other threads. InvalidateRequerySuggested makes WPF query
        /// each command's CanExecute again.
        /// </summary>
        private void SetPreparingFileInProgress(bool finished)
        {
            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                PreparingFlatFileIsInProgress = !finished;

                CommandManager.InvalidateRequerySuggested();
            });
        }

        private void SetShowDownloadInfoProgress(bool show)
        {
            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                ShowDownloadInfoProgress = show;

                CommandManager.InvalidateRequerySuggested();
            });
        }

        private void SetFlatFileIsReady(bool ready)
        {
            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                FlatFileIsReady = ready;

                CommandManager.InvalidateRequerySuggested();
            });
        }

        private void SetFlatFileWasDownloaded(bool downloaded)
        {
            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                FlatFileWasDownloaded = downloaded;

                CommandManager.InvalidateRequerySuggested();
            });
        }

        private void SetFlatFileIsUpToDate(bool isUpToDate)
        {
            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                FlatFileIsUpToDate = isUpToDate;

                CommandManager.InvalidateRequerySuggested();
            });
        }

        /// <summary>
        /// Downloader callback. Each report is classified as a failure, a completed download, a
        /// progress update, or a report with zero counts, which is treated as an error. Status
        /// starts as failed, and each error branch fills in its message.
        /// </summary>
        private void DownloadUpdateInfo(DownloadInfo downloadInfo)
        {
            Status status = new Status(false);

            try
            {
                // Any report marks preparation as in progress, because the argument false means
                // not finished.
                SetPreparingFileInProgress(false);

                if (!downloadInfo.DownloadStatus.Success) // Error occured
                {
                    DownloadInfoHideAfterError();

                    status.Success = false;
                    status.Message = GettingFlatFileMessages.DownloadingError;
                    status.Details = downloadInfo.DownloadStatus.Message;

                    InformAboutErrorPreparingFlatFile(status);
                }
                else if (downloadInfo.DownloadDataSuccessfull) // File was downloaded successfully
                {
                    PrepareFlatFile(downloadInfo);
                }
                else if((downloadInfo.DownloadedData != 0) && (downloadInfo.DataToDownload != 0))
                {
                    ShowDownloadInfoProgress = true;

                    DataDownloadedValue = (double)downloadInfo.DownloadedData / (double)downloadInfo.DataToDownload;

                    //convert to MB
                    DownloadedDataFormated = $"{((downloadInfo.DownloadedData / 1024.0) / 1024.0).ToString("0.00")} MB";

                    DataToDownloadFormated = $"{(((downloadInfo.DataToDownload / 1024.0) / 1024.0).ToString("0.00"))} MB";
                }
                else
                {
                    DownloadInfoHideAfterError();

                    status.Success = false;
                    status.Message = GettingFlatFileMessages.DownloadingError;

                    InformAboutErrorPreparingFlatFile(status);
                }
            }
            catch (Exception ex)
            {
                // An exception while handling a report is shown using its message, with the full
                // error info as details.
                status.Success = false;
                status.Message = ex.Message;
                status.Details = ex.ErrorInfo();

                InformAboutErrorPreparingFlatFile(status);

                DownloadInfoHideAfterError();
            }
        }

        private void ConfigureUiForExtractingFile()
        {
            PrepareFlatFileProcess = PrepareFlatFileProcessKind.EXTRACTING_FILE;
            ProcessDescription = GettingFlatFileMessages.ExtractingDescritpion;
        }

        /// <summary>
        /// Extracts the archive at downloadInfo.FilePath into the flat files folder with the shared
        /// token, so closing the window also stops extraction.
        /// </summary>
        private void PrepareFlatFile(DownloadInfo downloadInfo)
        {
            ConfigureUiForExtractingFile();

            FlatFileExtractor flatFileExtractor = new FlatFileExtractor();

            flatFileExtractor.ExtractFlatFile(ExtractionUpdateInfo,
                                                   downloadInfo.FilePath,  
                                                   KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath(), 
                                                   _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Extractor callback; a failure reports the error, which cancels the shared token, and
        /// stops the chain here.
        /// </summary>
        private void ExtractionUpdateInfo(ExtractionInfo extractionInfo)
        {
            if (!extractionInfo.ExtractionStatus.Success)
            {
                DownloadInfoHideAfterError();

                InformAboutErrorPreparingFlatFile(extractionInfo.ExtractionStatus);

                return;
            }
            else
            {
                ExtractedFileName = extractionInfo.ExtractedEntryName;
                ExtractingPercentageRead = extractionInfo.PercentageRead;
                // Entry size in MB in parentheses, e.g. 3145728 bytes gives "(3.00 MB)".
                ExtractedFileSizeFormated = $"({((extractionInfo.ExtractedEntrySize / 1024.0) / 1024.0).ToString("0.00")} MB)";

                // finished successfully
                if (extractionInfo.ExtractionFinishedSuccessfully)
                {
                    ShowDownloadInfoProgress = false;

                    // The path reported as ExtractedFilePath is deleted; DeleteDownloadedFlatFile
                    // ignores any failure.
                    DeleteDownloadedFlatFile(extractionInfo.ExtractedFilePath);

                    ConfigureUiForCheckingChecksum();

                    // The date key is the entry name up to its first dot, e.g. "<yyyyMMdd>.json"
                    // gives "<yyyyMMdd>"; a name without a dot is used whole.
                    string date = extractionInfo.ExtractedEntryName.Split('.')[0];

                    FlatFileChecksumVerificator flatFileChecksumVerificator = new FlatFileChecksumVerificator();

                    // SHOW_ERROR means a failing checksum on a freshly extracted file is shown as
                    // an error instead of starting another download.
                    flatFileChecksumVerificator.FlatFileVerifyChecksum(ChecksumVerificationUpdateInfo, 
                                                                       date,
                                                                       false,
                                                                       ChecksumFailedActionKind.SHOW_ERROR,
                                                                       _cancellationTokenSource.Token);
                }
            }
        }

        /// <summary>
        /// Switches to the verification stage, shows the progress panel and marks preparation as in
        /// progress.
        /// </summary>
        private void ConfigureUiForCheckingChecksum()
        {
            PrepareFlatFileProcess = PrepareFlatFileProcessKind.VERIFICATING_CHECKSUM;
            ProcessDescription = GettingFlatFileMessages.ChecksumCheckingDescritpion;

            ShowDownloadInfoProgress = true;

            SetPreparingFileInProgress(false);
        }

        /// <summary>
        /// Verifier callback and final stage. On success exactly one of FlatFileIsUpToDate or
        /// FlatFileWasDownloaded is set true, depending on FileIsUpToDate. Then the in-progress
        /// flag is cleared, the file is marked ready and the progress panel is hidden.
        /// </summary>
        private void ChecksumVerificationUpdateInfo(ChecksumVerificationInfo checksumVerificationInfo)
        {
            if (!checksumVerificationInfo.ChecksumVerificationStatus.Success)
            {
                DownloadInfoHideAfterError();

                switch (checksumVerificationInfo.ChecksumFailedActionKind)
                {
                    case ChecksumFailedActionKind.DOWNLOAD_AGAIN:
                        // Forced restart with a null date, so the current date is resolved again
                        // rather than reusing any date picked earlier.
                        FlatFileDownloading(null, true);
                        break;

                    case ChecksumFailedActionKind.SHOW_ERROR:
                        // Reports the error, which also cancels the shared token and shows the
                        // download button.
                        InformAboutErrorPreparingFlatFile(checksumVerificationInfo.ChecksumVerificationStatus);
                        break;
                }

                return;
            }
            else
            {
                if(checksumVerificationInfo.FileIsUpToDate)
                {
                    SetFlatFileIsUpToDate(checksumVerificationInfo.FileIsUpToDate);
                }
                else
                {
                    SetFlatFileWasDownloaded(true);
                }

                SetPreparingFileInProgress(true);

                SetFlatFileIsReady(true);

                SetShowDownloadInfoProgress(false);
            }
        }

        /// <summary>
        /// Deletion failures are swallowed, so cleanup cannot stop the checksum step that follows.
        /// </summary>
        private void DeleteDownloadedFlatFile(string filePath)
        {
            try
            {
                System.IO.File.Delete(filePath);
            }
            catch { }
        }

        /// <summary>
        /// Only hides the progress panel; the other error-state flags are set by
        /// InformAboutErrorPreparingFlatFile.
        /// </summary>
        private void DownloadInfoHideAfterError()
        {
            ShowDownloadInfoProgress = false;
        }

        /// <summary>
        /// Shared error ending: cancels the running stages, marks the file not ready, shows the
        /// download button so the user can retry, and clears the in-progress flag. It then shows
        /// the status Message and Details on the UI thread; Invoke is synchronous, so this returns
        /// only after Error.Show returns.
        /// </summary>
        private void InformAboutErrorPreparingFlatFile(Status status)
        {
            _cancellationTokenSource?.Cancel();

            SetFlatFileIsReady(false);

            ShowButtonForDownloadFlatFile = true;

            SetPreparingFileInProgress(true);

            Windows::Application.Current.Dispatcher.Invoke((Action)delegate
            {
                Error.Show(status.Message, status.Details, ParentWindow);
            });
        }
    }
}

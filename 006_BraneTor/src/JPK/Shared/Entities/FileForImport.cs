namespace BraneTor.JPK.Shared.Entities
{
    using System.ComponentModel;

    using global::BraneTor.JPK.Shared.Enums;

    using StatusOperacji;

    /// <summary>
    /// Przechowuje informacje o pliku przeznaczonym do importu.
    /// </summary>
    public class FileForImport : INotifyPropertyChanged
    {
        private int fileIndex;

        private string filePath;

        private string extractedDirectoryPath;

        private ImportStatus importStatus;

        private string importDescription;

        private Status status;

        private bool fileCanBeImported;

        private bool importFile;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileForImport"/> class.
        /// </summary>
        /// <param name="filePath">
        /// The scieżka d pliku.
        /// </param>
        /// <param name="fileIndex">
        /// The file index in collection.
        /// </param>
        public FileForImport(string filePath, int fileIndex)
        {
            // Status is created before the path and index, so any PropertyChanged handler raised
            // by those setters already sees a non-null Status.
            this.Status = new Status(true);
            this.FilePath = filePath;
            this.FileIndex = fileIndex;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the file index.
        /// </summary>
        public int FileIndex
        {
            get => this.fileIndex;

            set
            {
                this.fileIndex = value;
                this.OnPropertyChanged("FileIndex");
            }
        }

        /// <summary>
        /// Gets or sets the scieżka pliku.
        /// </summary>
        public string FilePath
        {
            get => this.filePath;

            set
            {
                this.filePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName => System.IO.Path.GetFileName(this.FilePath);

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public string FileExtension => System.IO.Path.GetExtension(this.FilePath);

        /// <summary>
        /// Gets the pełna nazwa pliku.
        /// </summary>
        public string FileNameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(this.FilePath);

        /// <summary>
        /// Gets or sets the scieżka do pliku rozpakowanego.
        /// </summary>
        public string ExtractedDirectoryPath
        {
            get => this.extractedDirectoryPath;

            set
            {
                this.extractedDirectoryPath = value;
                this.OnPropertyChanged("ExtractedDirectoryPath");
            }
        }

        /// <summary>
        /// Gets or sets the status importu.
        /// </summary>
        public ImportStatus ImportStatus
        {
            get => this.importStatus;

            set
            {
                // The field is stored before the switch, so the ImportDescription,
                // FileCanBeImported and ImportFile notifications raised inside it already see the
                // new status; the ImportStatus notification itself is raised last.
                this.importStatus = value;
                // Only OK, DOCUMENT_ALREADY_EXIST and IMPORTED touch FileCanBeImported, and only
                // OK touches ImportFile; every other status keeps the flags from the previous
                // status. For example, OK followed by ERROR_IMPORT leaves both flags true.
                switch (value)
                {
                    // UNKNOWN clears the description but keeps both flags as they were.
                    case ImportStatus.UNKNOWN:
                        this.ImportDescription = string.Empty;
                        break;

                    // OK both allows the file and preselects it for import.
                    case ImportStatus.OK:
                        this.ImportDescription = TekstyImport.Ok;
                        this.FileCanBeImported = true;
                        this.ImportFile = true;
                        break;

                    // An existing document may still be imported, but ImportFile is left as it
                    // was, so it is not preselected.
                    case ImportStatus.DOCUMENT_ALREADY_EXIST:
                        this.ImportDescription = TekstyImport.DocumentAlreadyExist;
                        this.FileCanBeImported = true;
                        break;

                    case ImportStatus.UNPACK_FAILED:
                        this.ImportDescription = TekstyImport.UnpackFailed;
                        break;

                    case ImportStatus.WALIDATION_FAILED:
                        this.ImportDescription = TekstyImport.WalidationFailed;
                        break;

                    case ImportStatus.WRONG_DOCUMENT_TYPE:
                        this.ImportDescription = TekstyImport.WrongDocumentType;
                        break;

                    case ImportStatus.WRONG_FILE_FORMAT:
                        this.ImportDescription = TekstyImport.WrongFileFormat;
                        break;

                    case ImportStatus.WRONG_DOCUMENT_VERSION:
                        this.ImportDescription = TekstyImport.WrongDocumentVersion;
                        break;

                    case ImportStatus.WRONG_APP_VERSION:
                        this.ImportDescription = TekstyImport.WrongAppVersion;
                        break;

                    // IMPORTED blocks a second import but leaves ImportFile unchanged, so it may
                    // still be true from an earlier OK.
                    case ImportStatus.IMPORTED:
                        this.ImportDescription = TekstyImport.DocumentImported;
                        this.FileCanBeImported = false;
                        break;

                    case ImportStatus.DOCUMENT_NEEDS_TO_BE_UPDATED:
                        this.ImportDescription = TekstyImport.DocumentNeedsToBeUpdated;
                        break;

                    case ImportStatus.ERROR_CHECKING_UPDATE:
                        this.ImportDescription = TekstyImport.ErrorCheckingUpdated;
                        break;

                    case ImportStatus.ERROR_IMPORT:
                        this.ImportDescription = TekstyImport.ErrorImport;
                        break;

                    // Any other value keeps the previous description and flags and only raises the
                    // ImportStatus notification.
                    default:
                        break;
                }

                this.OnPropertyChanged(nameof(this.ImportStatus));
            }
        }

        /// <summary>
        /// Gets or sets the opis statusu pliku.
        /// </summary>
        public string ImportDescription
        {
            get
            {
                return this.importDescription;
            }

            // The description is raised on every assignment, even when the text does not change.
            set
            {
                this.importDescription = value;
                this.OnPropertyChanged(nameof(this.ImportDescription));
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public Status Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
                this.OnPropertyChanged(nameof(this.Status));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether file can be imported.
        /// </summary>
        public bool FileCanBeImported
        {
            get
            {
                return this.fileCanBeImported;
            }

            set
            {
                this.fileCanBeImported = value;
                this.OnPropertyChanged(nameof(this.FileCanBeImported));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether import file.
        /// </summary>
        public bool ImportFile
        {
            get
            {
                return this.importFile;
            }

            set
            {
                this.importFile = value;
                this.OnPropertyChanged(nameof(this.ImportFile));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

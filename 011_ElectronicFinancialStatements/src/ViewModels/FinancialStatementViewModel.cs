/*
 * Holds the bindable state of the financial statement window: properties that raise
 * PropertyChanged, command properties, and the fields that the rest of this partial class works
 * on. The boolean and string setters notify only when the value really changes. The setters for
 * file info objects and observable collections always notify, and they move their event handler
 * from the old instance to the new one, so that changes inside the current object or list reach
 * this view model. Each command property builds a new GenericRelayCommand on every read, pairing
 * an action method with a can-execute predicate.
 */
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest;
using ElectronicFinancialStatements.KasApi.Client;
using ElectronicFinancialStatements.KasApi.Configuration;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using ElectronicFinancialStatements.ViewModels.FilesInfo;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using Nordazo.WpfCommandsApi;
using Nordazo.XmlTools.Signatures;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using DrukProject.Entities.Package.Saving;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        #region Public properties

        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowTitle
        {
            get
            {
                return _windowTitle;
            }
            set
            {
                // string.Compare here is case-sensitive and culture-sensitive, and it treats two
                // nulls as equal. So replacing "report" with "Report" still notifies, but
                // assigning null over null does not.
                if (string.Compare(_windowTitle, value) != 0)
                {
                    _windowTitle = value;
                    OnPropertyChanged(nameof(WindowTitle));
                }
            }
        }

        /// <summary>
        /// When StepsManager is null the result falls back to false, so the previous/next buttons
        /// stay hidden until a steps manager exists. The value is the same as
        /// ThereIsMoreThanOneStep.
        /// </summary>
        public bool DisplayPrevNextButtons => StepsManager?.ThereIsMoreThanOneStep ?? false;

        public DetailedFileInfo FinancialStatementXmlDetailedFileInfo
        {
            get
            {
                return _hashCalculatedFinancialStatementXmlFile;
            }
            set
            {
                // Detaching from the outgoing instance first means a replaced file info object can
                // no longer push its property changes into this view model.
                if (_hashCalculatedFinancialStatementXmlFile != null)
                {
                    _hashCalculatedFinancialStatementXmlFile.PropertyChanged -= HandleSecondSourcePropertyChanged;
                }
                _hashCalculatedFinancialStatementXmlFile = value;
                // PropertyChanged is raised on every assignment, even when the same instance is
                // assigned again.
                OnPropertyChanged(nameof(FinancialStatementXmlDetailedFileInfo));
                if (_hashCalculatedFinancialStatementXmlFile != null)
                {
                    // Removing the handler before adding it keeps at most one subscription on the
                    // instance. Removing a handler that is not attached does nothing.
                    _hashCalculatedFinancialStatementXmlFile.PropertyChanged -= HandleSecondSourcePropertyChanged;
                    _hashCalculatedFinancialStatementXmlFile.PropertyChanged += HandleSecondSourcePropertyChanged;
                }
            }
        }

        public ObservableCollection<SendingKasPackageStatus> SendingKasPackageMessages
        {
            get
            {
                return _sendingKasPackageMessages;
            }
            set
            {
                // This follows the same swap pattern as the file info setter, but for
                // CollectionChanged. Adding or removing status messages in the current list
                // reaches SendingKasPackageStatusCollectionChanged, while a list that has been
                // replaced stops doing so.
                if (_sendingKasPackageMessages != null)
                {
                    _sendingKasPackageMessages.CollectionChanged -= SendingKasPackageStatusCollectionChanged;
                }
                _sendingKasPackageMessages = value;
                OnPropertyChanged(nameof(SendingKasPackageMessages));
                if (_sendingKasPackageMessages != null)
                {
                    _sendingKasPackageMessages.CollectionChanged -= SendingKasPackageStatusCollectionChanged;
                    _sendingKasPackageMessages.CollectionChanged += SendingKasPackageStatusCollectionChanged;
                }
            }
        }

        public bool FinancialStatementXmlFileExists
        {
            get
            {
                return _financialStatementXmlFileExists;
            }
            set
            {
                // The early return skips notification when the value is unchanged, so bindings are
                // not refreshed needlessly.
                if (_financialStatementXmlFileExists == value)
                {
                    return;
                }
                _financialStatementXmlFileExists = value;
                OnPropertyChanged("FinancialStatementXmlFileExists");
            }
        }

        public bool UpoXmlFileExists
        {
            get
            {
                return _upoXmlFileExists;
            }
            set
            {
                if (_upoXmlFileExists != value)
                {
                    _upoXmlFileExists = value;
                    OnPropertyChanged("UpoXmlFileExists");
                }
            }
        }

        public bool UpoFileIsAttached
        {
            get
            {
                return _upoFileIsAttached;
            }
            set
            {
                if (_upoFileIsAttached == value)
                {
                    return;
                }
                _upoFileIsAttached = value;
                OnPropertyChanged("UpoFileIsAttached");
            }
        }

        public bool InitRequestXmlFileExists
        {
            get
            {
                return _initRequestXmlFileExists;
            }
            set
            {
                if (_initRequestXmlFileExists != value)
                {
                    _initRequestXmlFileExists = value;
                    OnPropertyChanged("InitRequestXmlFileExists");
                }
            }
        }

        /// <summary>
        /// The setter is private, so only this class can mark a sending run as started or finished.
        /// Views can only read the flag.
        /// </summary>
        public bool SendingKasPackageIsInProgress
        {
            get
            {
                return _sendingKasPackageIsInProgress;
            }
            private set
            {
                if (_sendingKasPackageIsInProgress != value)
                {
                    _sendingKasPackageIsInProgress = value;
                    OnPropertyChanged("SendingKasPackageIsInProgress");
                }
            }
        }

        /// <summary>
        /// Like the sending flag, this can only be changed from inside the class. It reflects
        /// whether the status check and UPO download are running.
        /// </summary>
        public bool CheckingStatusAndGettingUpoIsInProgress
        {
            get
            {
                return _checkingStatusAndGettingUpoIsInProgress;
            }
            private set
            {
                if (_checkingStatusAndGettingUpoIsInProgress != value)
                {
                    _checkingStatusAndGettingUpoIsInProgress = value;
                    OnPropertyChanged("CheckingStatusAndGettingUpoIsInProgress");
                }
            }
        }

        public DetailedFileInfo InitRequestXmlDetailedFileInfo
        {
            get
            {
                return _hashCalculatedInitRequestXmlFile;
            }
            set
            {
                // The init request file info follows the same detach, assign, notify and attach
                // order as the financial statement file, but routes its changes to
                // HandleThirdSourcePropertyChanged.
                if (_hashCalculatedInitRequestXmlFile != null)
                {
                    _hashCalculatedInitRequestXmlFile.PropertyChanged -= HandleThirdSourcePropertyChanged;
                }
                _hashCalculatedInitRequestXmlFile = value;
                OnPropertyChanged(nameof(InitRequestXmlDetailedFileInfo));
                if (_hashCalculatedInitRequestXmlFile != null)
                {
                    _hashCalculatedInitRequestXmlFile.PropertyChanged -= HandleThirdSourcePropertyChanged;
                    _hashCalculatedInitRequestXmlFile.PropertyChanged += HandleThirdSourcePropertyChanged;
                }
            }
        }

        /// <summary>
        /// This uses the same null fallback as DisplayPrevNextButtons: with no steps manager it
        /// reports false.
        /// </summary>
        public bool ThereIsMoreThanOneStep => StepsManager?.ThereIsMoreThanOneStep ?? false;

        public ObservableCollection<XmlSignatureProperties> InitRequestSignatures
        {
            get
            {
                return _initRequestSignatures;
            }
            set
            {
                // When the signature list is replaced, its CollectionChanged subscription moves to
                // the new list. Signatures added to or removed from the current init request list
                // reach InitRequestSignaturesCollectionChanged.
                if (_initRequestSignatures != null)
                {
                    _initRequestSignatures.CollectionChanged -= InitRequestSignaturesCollectionChanged;
                }
                _initRequestSignatures = value;
                OnPropertyChanged(nameof(InitRequestSignatures));
                if (_initRequestSignatures != null)
                {
                    _initRequestSignatures.CollectionChanged -= InitRequestSignaturesCollectionChanged;
                    _initRequestSignatures.CollectionChanged += InitRequestSignaturesCollectionChanged;
                }
            }
        }

        public ObservableCollection<XmlSignatureProperties> FinancialStatementSignatures
        {
            get
            {
                return _financialStatementSignatures;
            }
            set
            {
                // This is the same subscription swap, this time for the financial statement
                // signatures and their own handler.
                if (_financialStatementSignatures != null)
                {
                    _financialStatementSignatures.CollectionChanged -= FinancialStatementSignaturesCollectionChanged;
                }
                _financialStatementSignatures = value;
                OnPropertyChanged(nameof(FinancialStatementSignatures));
                if (_financialStatementSignatures != null)
                {
                    _financialStatementSignatures.CollectionChanged -= FinancialStatementSignaturesCollectionChanged;
                    _financialStatementSignatures.CollectionChanged += FinancialStatementSignaturesCollectionChanged;
                }
            }
        }

        public bool ThereAreChangesToSave
        {
            get
            {
                return _thereAreChangesToSave;
            }
            // The setter is private, so the unsaved-changes flag can only be raised or cleared by
            // this class. SaveChangesCommand and the import checks can read it.
            private set
            {
                if (_thereAreChangesToSave != value)
                {
                    _thereAreChangesToSave = value;
                    OnPropertyChanged(nameof(ThereAreChangesToSave));
                }
            }
        }

        /// <summary>
        /// No can-execute predicate is passed here, unlike most commands below.
        /// </summary>
        public ICommand CloseWindowCommand => new GenericRelayCommand<object>(_ => CloseWindow(), null);

        /// <summary>
        /// Saving is gated by CanSavePackage on every evaluation, because a fresh command wraps the
        /// current predicate each time.
        /// </summary>
        public ICommand SaveChangesCommand => new GenericRelayCommand<object>(_ => SavePackage(), _ => CanSavePackage());

        /// <summary>
        /// Signing the statement runs InvokeSignFinancialStatementCommand, with
        /// CanSignFinancialStatement deciding whether it is enabled.
        /// </summary>
        public ICommand SignFinancialStatementXmlDocumentCommand => new GenericRelayCommand<object>(_ => InvokeSignFinancialStatementCommand(), _ => CanSignFinancialStatement());

        /// <summary>
        /// Signing the init request is gated by its own predicate, CanSignInitRequestXmlFile, which
        /// is separate from the statement signing check.
        /// </summary>
        public ICommand SignInitRequestXmlDocumentCommand => new GenericRelayCommand<object>(_ => InvokeSignInitRequestXmlFileCommand(), _ => CanSignInitRequestXmlFile());

        public ICommand CreateFinancialStatementXmlDocumentCommand => new GenericRelayCommand<object>(_ => InvokeCreateFinancialStatementCommand(), _ => CanCreateFinancialStatement());

        /// <summary>
        /// The create-and-send action is wired as a command even though its handler name marks it
        /// as asynchronous. Its enabled state comes from CanCreateInitRequest.
        /// </summary>
        public ICommand CreateFilesToSendToKasCommand => new GenericRelayCommand<object>(_ => CreatingInitRequestInit(), _ => CanCreateInitRequest());

        public ICommand RemoveFinancialStatementXmlDocumentCommand => new GenericRelayCommand<object>(_ => InvokeRemoveFinancialStatementXmlFileCommand(), _ => CanRemoveFinancialStatementXmlFile());

        /// <summary>
        /// The remove command runs ExecuteInitRequestFileOperation. Whether it is enabled comes
        /// from CanRemoveInitRequestXmlFile.
        /// </summary>
        public ICommand RemoveInitRequestXmlDocumentCommand => new GenericRelayCommand<object>(_ => ExecuteInitRequestFileOperation(), _ => CanRemoveInitRequestXmlFile());

        public ICommand ExportFinancialStatementXmlDocumentCommand => new GenericRelayCommand<object>(_ => ExportFinancialStatementXmlToFile(), _ => CanExportFinancialStatementXmlToFile());

        /// <summary>
        /// PDF export is enabled according to CheckIfTheGenerationOfTheFileIsAllowed, not a
        /// predicate named after the export.
        /// </summary>
        public ICommand ExportFinancialStatementToPdfDocumentCommand => new GenericRelayCommand<object>(_ => ExportFinancialStatementToPdfDocument(), _ => CheckIfTheGenerationOfTheFileIsAllowed());

        public ICommand OpenPageWithInstructionsForKrsCommand => new GenericRelayCommand<object>(_ => OpenKrsSendingInformation(), null);

        public ICommand OpenPageToSignPdfWithPzCommand => new GenericRelayCommand<object>(_ => OpenSignDocumentWithTrustedProfileInformation(), null);

        public ICommand OpenPageWithLoginForKrsCommand => new GenericRelayCommand<object>(_ => OpenKrsGovLogin(), null);

        /// <summary>
        /// Importing the statement runs ImportSignature. Its enabled state is decided by
        /// ContinueIfThereAreChangesRegardingImportExportFinancialStatement.
        /// </summary>
        public ICommand ImportFinancialStatementXmlDocumentCommand => new GenericRelayCommand<object>(_ => ImportSignature(), _ => ContinueIfThereAreChangesRegardingImportExportFinancialStatement());

        public ICommand ImportInitRequestXmlDocumentCommand => new GenericRelayCommand<object>(_ => ImportInitRequestFileFromFile(), _ => CanImportInitRequestFileFromFile());

        /// <summary>
        /// Exporting the init request file is enabled according to CanImportSignatures.
        /// </summary>
        public ICommand ExportInitRequestXmlDocumentCommand => new GenericRelayCommand<object>(_ => ExportInitRequestXmlFile(), _ => CanImportSignatures());

        /// <summary>
        /// The next and previous step commands are gated by CanMoveToNextStep and
        /// CanMoveToPreviousStep. Because each read builds a new command, the current step position
        /// is checked every time.
        /// </summary>
        public ICommand NextStepCommand => new GenericRelayCommand<object>(_ => GoToNextStep(), _ => CanMoveToNextStep());

        public ICommand PreviousStepCommand => new GenericRelayCommand<object>(_ => GoToPreviousStep(), _ => CanMoveToPreviousStep());

        #endregion

        #region Fields

        /// <summary>
        /// This field is not readonly, so the class can assign a new token source after it is
        /// created.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private string _windowTitle;

        /// <summary>
        /// This is the backing field of FinancialStatementXmlDetailedFileInfo. Assign through the
        /// property, because writing the field directly skips the handler swap and the change
        /// notification.
        /// </summary>
        private DetailedFileInfo _hashCalculatedFinancialStatementXmlFile;

        /// <summary>
        /// This is the backing list of SendingKasPackageMessages. Replacing it directly would leave
        /// CollectionChanged attached to the old list.
        /// </summary>
        private ObservableCollection<SendingKasPackageStatus> _sendingKasPackageMessages;

        private bool _financialStatementXmlFileExists;

        private bool _upoXmlFileExists;

        private bool _upoFileIsAttached;

        private bool _initRequestXmlFileExists;

        private bool _sendingKasPackageIsInProgress;

        private bool _checkingStatusAndGettingUpoIsInProgress;

        /// <summary>
        /// This is the backing field of InitRequestXmlDetailedFileInfo. Set it through the property
        /// so HandleThirdSourcePropertyChanged follows the current instance.
        /// </summary>
        private DetailedFileInfo _hashCalculatedInitRequestXmlFile;

        /// <summary>
        /// These are the backing lists of the two signature properties. Each keeps its handler only
        /// while it is assigned through its property.
        /// </summary>
        private ObservableCollection<XmlSignatureProperties> _initRequestSignatures;

        private ObservableCollection<XmlSignatureProperties> _financialStatementSignatures;

        private bool _thereAreChangesToSave;

        private Window _window;

        /// <summary>
        /// Readonly collaborators like this one can only be set in a declaration or a constructor,
        /// so each keeps one instance for the lifetime of the view model.
        /// </summary>
        private readonly FinancialStatementAdvancedGenerator _financialStatementAdvancedGenerator;

        private readonly FilesManager _filesManager;

        private ObservableCollection<Document> _additionalDocuments;

        private ObservableCollection<SigningPerson> _signingPersons;

        private IEnumerable<AdditionalDocumentKind> _additionalDocumentKinds;

        private AlgorithmSteps.StepsManager _stepsManager;

        private readonly IXmlXsdValidator _xmlXsdValidator;

        /// <summary>
        /// Unlike the readonly collaborators, the init request, configuration and sending info can
        /// be replaced while the view model is alive.
        /// </summary>
        private KasApi.ApiFiles.InitRequest.InitRequest _initRequest;

        private KasApi.Configuration.Configuration _configuration;

        private readonly IKasApiClient _kasApiClient;

        private readonly IKasApiSendingInfoManager _kasApiSendingInfoManager;

        private SendingInfo _sendingInfo;

        private readonly IPackageSaver _packageSaver;

        private readonly IManageFinancialStatementStatus _manageFinancialStatementStatus;

        private readonly IGettingUpo _gettingUpo;

        private bool _stateFlag;

        /// <summary>
        /// Being readonly, _limit is fixed once the constructor finishes.
        /// </summary>
        private readonly int _limit;

        /// <summary>
        /// The same validator interface is held twice: one instance for the financial statement
        /// file and one for additional documents, so the two can apply different size rules.
        /// </summary>
        private readonly IFinancialStatementFileSizeValidator _financialStatementFileSizeValidator;

        private readonly IFinancialStatementFileSizeValidator _additionalDocumentFileSizeValidator;

        private readonly IAdditionalDocumentsManager _additionalDocumentsManager;

        private readonly XmlSignaturesManager _xmlSignaturesManager;

        #endregion
    }
}

/*
 * The partial view model behind the financial statement window: it exposes UI commands bound to
 * action and can-execute methods, wraps the files manager's approval date and email address, and
 * sets up the window's state. The full constructor first chains to the parameterless one so every
 * collection exists, then stores the dependencies, builds the list of document kinds, and reads
 * file state through Initialize. After that it switches to the files manager's own collections and
 * attaches change handlers. It finally loads the KAS sending info, whose setter keeps a single
 * PropertyChanged subscription and raises the derived reference-number flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using DrukProject.Entities.Package.Saving;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.KasApi.Client;
using ElectronicFinancialStatements.KasApi.Configuration;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using Nordazo.WpfCommandsApi;
using Nordazo.XmlTools.Signatures;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each read of a command property builds a new command object, and its can-execute ignores
        /// the parameter; here the parameter is a nullable document kind passed to
        /// AddAdditionalDocument.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand AddAdditionalDocumentCommand =>
            new GenericRelayCommand<AdditionalDocumentKind?>(AddAdditionalDocument, _ => AdditionalDocumentAddingConditionIsOk());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewAdditionalDocumentCommand =>
            new GenericRelayCommand<Document>(EditAdditionalDocument, _ => AdditionalDocumentEditingConditionIsOk());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveAdditionalDocumentCommand =>
            new GenericRelayCommand<Document>(RemoveAdditionalDocument, _ => AdditionalDocumentRemovingConditionIsOk());

        /// <summary>
        /// The parameter is discarded, so the bound element can pass anything.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand AddSigningPersonInfoCommand =>
            new GenericRelayCommand<object>(_ => AddSigningPersonAdditionalInfo(), _ => AdditionalInformationAboutSignatureAddingConditionIsOk());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand EditSigningPersonInfoCommand =>
            new GenericRelayCommand<SigningPerson>(EditFinancialStatementAdditionalInfoWindow, _ => AdditionalInformationAboutSignatureEditingConditionIsOk());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveSigningPersonInfoCommand =>
            new GenericRelayCommand<SigningPerson>(RemoveFinancialStatementAdditionalInfoWindow, _ => CanEditSignaturesAdditionalInfo());

        /// <summary>
        /// When the window is closed, the view model's background-task token is cancelled.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewWindowClosedCommand => new RelayCommand(_ => DocumentBackgroundTaskTokenCancel(), null);

        /// <summary>
        /// Expects the window's closing CancelEventArgs as its parameter and sets Cancel to the
        /// negation of CanCloseWindow, so a false answer keeps the window open.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewWindowClosingCommand
            => new RelayCommand(e => ((CancelEventArgs)e).Cancel = !CanCloseWindow(), null);

        /// <summary>
        /// The creator's result is cast to AsyncCommand&lt;object&gt;, and CanSendKasPackage
        /// controls whether sending is enabled.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand SendKasPackageCommand
            => (AsyncCommand<object>)AsyncCommandCreator.Create(SendKasPackageAsync, CanSendKasPackage);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand CheckStatusAndGetUpoCommand
            => (AsyncCommand<object>)AsyncCommandCreator.Create(CheckStatusAndGetUpoAsync, CanGetUpo);

        /// <summary>
        /// The signature to drop arrives as the command parameter; the enablement check does not
        /// look at it.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveFinancialStatementSignatureCommand =>
            new GenericRelayCommand<XmlSignatureProperties>(RemoveSignatureFromFinancialStatementMethod, _ => ShouldRemoveSignatureFromFinancialStatementCommandBeEnabled());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveInitRequestSignatureCommand =>
            new GenericRelayCommand<XmlSignatureProperties>(RemoveSignatureFromInitRequestMethod, _ => ShouldRemoveSignatureFromInitRequestCommandBeEnabled());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ClearFinancialStatementApprovalDateCommand
            => new RelayCommand(_ => DeleteFinancialStatementApprovalDate(), _ => ShouldDeleteFinancialStatementApprovalDateCommandBeEnabled());

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public Window ParentWindow
        {
            get { return _window; }
            set { _window = value; }
        }

        /// <summary>
        /// The setter only swaps the reference and raises no notification; the constructor assigns
        /// the files manager's collection and then attaches OnCollectionChanged to it.
        /// </summary>
        public ObservableCollection<Document> AdditionalDocuments
        {
            get { return _additionalDocuments; }
            set { _additionalDocuments = value; }
        }

        public ObservableCollection<SigningPerson> FinancialStatementSignaturesAdditionalInfo
        {
            get { return _signingPersons; }
            set { _signingPersons = value; }
        }

        /// <summary>
        /// Reads give null when there is no files manager, and writes are then ignored. A write
        /// notifies only when the value really changes, so setting the same date twice raises one
        /// notification.
        /// </summary>
        public DateTime? FinancialStatementApprovalDate
        {
            get { return _filesManager?.FinancialStatementApprovalDate; }
            set
            {
                if (_filesManager != null && _filesManager.FinancialStatementApprovalDate != value)
                {
                    _filesManager.FinancialStatementApprovalDate = value;
                    OnPropertyChanged("FinancialStatementApprovalDate");
                }
            }
        }

        /// <summary>
        /// Follows the same rule as the approval date: there is no effect without a files manager,
        /// and the notification is raised only on a real change.
        /// </summary>
        public string SubjectEmailAddress
        {
            get { return _filesManager?.SubjectEmailAddress; }
            set
            {
                if (_filesManager != null)
                {
                    if (_filesManager.SubjectEmailAddress != value)
                    {
                        _filesManager.SubjectEmailAddress = value;
                        OnPropertyChanged("SubjectEmailAddress");
                    }
                }
            }
        }

        /// <summary>
        /// Holds a deferred LINQ query from the constructor, so the enum values are filtered again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<AdditionalDocumentKind> AdditionalDocumentsKindToChoose
        {
            get { return _additionalDocumentKinds; }
            private set { _additionalDocumentKinds = value; }
        }

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public StepsManager StepsManager
        {
            get { return _stepsManager; }
            set { _stepsManager = value; }
        }

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public Configuration KasApiConfiguration
        {
            get { return _configuration; }
            private set { _configuration = value; }
        }

        /// <summary>
        /// The old instance is unhooked before the new one is stored. Both this property and
        /// KasApiReferenceNumberExists are notified, because the latter is computed from this
        /// value.
        /// </summary>
        public SendingInfo SendingFinancialStatementInfo
        {
            get { return _sendingInfo; }
            protected set
            {
                if (_sendingInfo != null)
                {
                    _sendingInfo.PropertyChanged -= HandleSourcePropertyChanged;
                }

                _sendingInfo = value;

                OnPropertyChanged(nameof(SendingFinancialStatementInfo));
                OnPropertyChanged(nameof(KasApiReferenceNumberExists));

                if (_sendingInfo != null)
                {
                    // Removing before adding keeps at most one handler on the instance, even when
                    // the same object is assigned again.
                    _sendingInfo.PropertyChanged -= HandleSourcePropertyChanged;
                    _sendingInfo.PropertyChanged += HandleSourcePropertyChanged;
                }
            }
        }

        /// <summary>
        /// True only when sending info is present and its reference number is neither null nor
        /// empty; an info object with "" gives false.
        /// </summary>
        public bool KasApiReferenceNumberExists
            => SendingFinancialStatementInfo != null && !String.IsNullOrEmpty(SendingFinancialStatementInfo.ReferenceNumber);

        /// <summary>
        /// The setter raises no PropertyChanged, so a bound view only sees a new value through some
        /// other notification.
        /// </summary>
        public bool ShowUpo
        {
            get { return _stateFlag; }
            private set { _stateFlag = value; }
        }

        /// <summary>
        /// Guarantees non-null collections and a fresh cancellation source, so the full
        /// constructor, which chains here, and a designer instance both start from a usable state.
        /// </summary>
        public FinancialStatementViewModel()
        {
            StepsManager = new StepsManager();
            SendingKasPackageMessages = new ObservableCollection<SendingKasPackageStatus>();
            InitRequestSignatures = new ObservableCollection<XmlSignatureProperties>();
            FinancialStatementSignatures = new ObservableCollection<XmlSignatureProperties>();
            FinancialStatementSignaturesAdditionalInfo = new ObservableCollection<SigningPerson>();
            AdditionalDocuments = new ObservableCollection<Document>();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        ///<summary>
        /// Initializes all component dependencies.
        ///</summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public FinancialStatementViewModel(string windowTitle,
            FinancialStatementAdvancedGenerator financialStatementGenerator,
            FilesManager filesManager,
            StepsManager stepsManager,
            IXmlXsdValidator xmlXsdValidator, Configuration kasApiConfig,
            IKasApiClient kasApiClient, IKasApiSendingInfoManager kasApiSendingInfoManager
            , IManageFinancialStatementStatus documentUpdater, IGettingUpo upoManager, IPackageSaver packageSaver,
            int numberOfTriesToGetUpo,
            IFinancialStatementFileSizeValidator financialStatementFileSizeValidator,
            IFinancialStatementFileSizeValidator initRequestFileSizeValidator,
            IAdditionalDocumentsManager additionalDocumentsManager, XmlSignaturesManager xmlSignaturesManager) : this()
        {
            _xmlSignaturesManager = xmlSignaturesManager;
            // The maximum number of attempts to fetch the UPO is stored as _limit.
            _limit = numberOfTriesToGetUpo;
            _financialStatementFileSizeValidator = financialStatementFileSizeValidator;
            _additionalDocumentFileSizeValidator = initRequestFileSizeValidator;
            _packageSaver = packageSaver;
            // packageSaver is dereferenced here, so it must not be null. Removing before adding
            // leaves exactly one OnPackageHasChangesToSave subscription.
            _packageSaver.PackageHasChangesToSaveEvent -= OnPackageHasChangesToSave;
            _packageSaver.PackageHasChangesToSaveEvent += OnPackageHasChangesToSave;
            _manageFinancialStatementStatus = documentUpdater;
            _gettingUpo = upoManager;
            _kasApiClient = kasApiClient;
            _kasApiSendingInfoManager = kasApiSendingInfoManager;
            KasApiConfiguration = kasApiConfig;
            WindowTitle = windowTitle;
            _xmlXsdValidator = xmlXsdValidator;
            _financialStatementAdvancedGenerator = financialStatementGenerator;
            _filesManager = filesManager;
            StepsManager = stepsManager;

            Type additionalDocumentKindType = typeof(AdditionalDocumentKind);
            // The statement and the auditor's report are left out of the kinds offered to the user, so the
            // choice list never contains them.
            var kindsToExclude = new[] { AdditionalDocumentKind.SprawozdanieFinansowe, AdditionalDocumentKind.OpiniaBieglegoRewidentaSprawozdaniaFInansowego };

            // Enum.GetValues yields every declared kind; with the two excluded, the choice list
            // holds all other kinds in declaration order.
            AdditionalDocumentsKindToChoose = Enum.GetValues(additionalDocumentKindType).Cast<AdditionalDocumentKind>()
                .Where(kind => !kindsToExclude.Contains(kind));

            // Runs once every dependency above is set, but before the collections are switched to
            // the files manager's ones, before the sending info is loaded, and before
            // _additionalDocumentsManager is assigned.
            Initialize();

            if (_filesManager != null)
            {
                // The view model shares the files manager's collection instance rather than
                // copying it, so changes made on either side are the same change.
                AdditionalDocuments = _filesManager.AdditionalDocuments;
                AdditionalDocuments.CollectionChanged -= OnCollectionChanged;
                AdditionalDocuments.CollectionChanged += OnCollectionChanged;

                // The PropertyChanged handlers for individual persons are attached only in the
                // CollectionChanged handler, so persons already in the collection at this point do
                // not get one from this code.
                FinancialStatementSignaturesAdditionalInfo = _filesManager.FinancialStatementSignaturesAdditionalInfo;
                FinancialStatementSignaturesAdditionalInfo.CollectionChanged -= FinancialStatementSignaturesAdditionalInfo_CollectionChanged;
                FinancialStatementSignaturesAdditionalInfo.CollectionChanged += FinancialStatementSignaturesAdditionalInfo_CollectionChanged;
            }

            // The null-conditional call leaves the info null when no sending-info manager is
            // given, and KasApiReferenceNumberExists then reports false.
            SendingFinancialStatementInfo = _kasApiSendingInfoManager?.GetSendingInfo();
            _additionalDocumentsManager = additionalDocumentsManager;
        }

        /// <summary>
        /// Reads the state of the statement's files (the XML and its signatures, the package request
        /// and the UPO) for the window; a recipient with no files manager has none.
        /// </summary>
        private void Initialize()
        {
            if (_filesManager == null)
                return;

            // Signatures are refreshed first, then the XML is loaded with false as its argument,
            // and finally the UPO file information is refreshed.
            UpdateFinancialSignatures();
            GetXmlAndDisplayContent(false);
            RefreshUpoFileInfo();
        }

        /// <summary>
        /// Raises a change for the whole collection property on every add, remove, replace or
        /// reset. It then keeps item subscriptions in step: added persons are hooked once through
        /// remove-then-add, and removed persons are unhooked.
        /// </summary>
        private void FinancialStatementSignaturesAdditionalInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("FinancialStatementSignaturesAdditionalInfo");

            // A Reset event carries null NewItems and OldItems, so a Clear changes no item
            // subscriptions here.
            if (e.NewItems != null)
            {
                foreach (SigningPerson signingPerson in e.NewItems)
                {
                    signingPerson.PropertyChanged -= signingPerson_PropertyChanged;
                    signingPerson.PropertyChanged += signingPerson_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (SigningPerson signingPerson in e.OldItems)
                {
                    signingPerson.PropertyChanged -= signingPerson_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Passes a person's change on to the view: the collection property is notified, and the
        /// same property name is raised on this view model as well. For example, a person's "Name"
        /// change also raises "Name" here.
        /// </summary>
        private void signingPerson_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("FinancialStatementSignaturesAdditionalInfo");
            OnPropertyChanged(e.PropertyName);
        }
    }
}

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
        /// Each read of a command property builds a new command instance; bindings normally read it
        /// once.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand AddAdditionalDocumentCommand =>
            new GenericRelayCommand<AdditionalDocumentKind?>(AddAdditionalDocument, CanAddAdditionalDocument);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewAdditionalDocumentCommand =>
            new GenericRelayCommand<Document>(ViewAdditionalDocument, CanViewAdditionalDocument);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveAdditionalDocumentCommand =>
            new GenericRelayCommand<Document>(RemoveAdditionalDocument, CanRemoveAdditionalDocument);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand AddSigningPersonInfoCommand =>
            new GenericRelayCommand<object>(AddSigningPersonInfo, CanAddSigningPersonInfo);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand EditSigningPersonInfoCommand =>
            new GenericRelayCommand<SigningPerson>(EditSigningPersonInfo, CanEditSigningPersonInfo);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveSigningPersonInfoCommand =>
            new GenericRelayCommand<SigningPerson>(RemoveSigningPersonInfo, CanRemoveSigningPersonInfo);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewWindowClosedCommand => new RelayCommand(ViewWindowClosed, null);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ViewWindowClosingCommand
            => new RelayCommand(ViewWindowClosing, CanViewWindowClosing);

        /// <summary>
        /// The async command is created through the factory and cast; the cast fails if the factory
        /// returns another command type.
        /// </summary>
        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand SendKasPackageCommand
            => (AsyncCommand<object>)AsyncCommandCreator.Create(SendKasPackageAsync, CanSendKasPackage);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand CheckStatusAndGetUpoCommand
            => (AsyncCommand<object>)AsyncCommandCreator.Create(CheckStatusAndGetUpoAsync, CanCheckStatusAndGetUpo);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveFinancialStatementSignatureCommand =>
            new GenericRelayCommand<XmlSignatureProperties>(RemoveFinancialStatementSignature, CanRemoveFinancialStatementSignature);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand RemoveInitRequestSignatureCommand =>
            new GenericRelayCommand<XmlSignatureProperties>(RemoveInitRequestSignature, CanRemoveInitRequestSignature);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public ICommand ClearFinancialStatementApprovalDateCommand
            => new RelayCommand(ClearFinancialStatementApprovalDate, CanClearFinancialStatementApprovalDate);

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public Window ParentWindow
        {
            get { return anLhmHlAxU; }
            set { anLhmHlAxU = value; }
        }

        public ObservableCollection<Document> AdditionalDocuments
        {
            get { return ar7heAtw2R; }
            set { ar7heAtw2R = value; }
        }

        public ObservableCollection<SigningPerson> FinancialStatementSignaturesAdditionalInfo
        {
            get { return L3hhsVGv8g; }
            set { L3hhsVGv8g = value; }
        }

        /// <summary>
        /// Returns null while no files manager is set; setting the value is then ignored, and a
        /// change notification is raised only when the value actually differs.
        /// </summary>
        public DateTime? FinancialStatementApprovalDate
        {
            get { return QNYhfeS2Yh?.FinancialStatementApprovalDate; }
            set
            {
                if (QNYhfeS2Yh != null && QNYhfeS2Yh.FinancialStatementApprovalDate != value)
                {
                    QNYhfeS2Yh.FinancialStatementApprovalDate = value;
                    OnPropertyChanged("FinancialStatementApprovalDate");
                }
            }
        }

        /// <summary>
        /// Same rule as the approval date: without a files manager the address reads as null and
        /// writes are dropped.
        /// </summary>
        public string SubjectEmailAddress
        {
            get { return QNYhfeS2Yh?.SubjectEmailAddress; }
            set
            {
                if (QNYhfeS2Yh != null)
                {
                    if (QNYhfeS2Yh.SubjectEmailAddress != value)
                    {
                        QNYhfeS2Yh.SubjectEmailAddress = value;
                        OnPropertyChanged("SubjectEmailAddress");
                    }
                }
            }
        }

        public IEnumerable<AdditionalDocumentKind> AdditionalDocumentsKindToChoose
        {
            get { return DuPh4vEbnB; }
            private set { DuPh4vEbnB = value; }
        }

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public StepsManager StepsManager
        {
            get { return sEXhVPEJDj; }
            set { sEXhVPEJDj = value; }
        }

        [SuppressMessage("ReSharper", "ExcessiveIndentation")]
        public Configuration KasApiConfiguration
        {
            get { return pCdhZElJbU; }
            private set { pCdhZElJbU = value; }
        }

        public SendingInfo SendingFinancialStatementInfo
        {
            get { return alKh6slEaR; }
            protected set
            {
                // The previous SendingInfo is unhooked first; otherwise a replaced instance would
                // keep raising change notifications into this view model.
                if (alKh6slEaR != null)
                {
                    alKh6slEaR.PropertyChanged -= SendingFinancialStatementInfo_PropertyChanged;
                }

                alKh6slEaR = value;

                // KasApiReferenceNumberExists is derived from this object, so both notifications
                // are raised whenever the instance is swapped.
                OnPropertyChanged(nameof(SendingFinancialStatementInfo));
                OnPropertyChanged(nameof(KasApiReferenceNumberExists));

                if (alKh6slEaR != null)
                {
                    alKh6slEaR.PropertyChanged -= SendingFinancialStatementInfo_PropertyChanged;
                    alKh6slEaR.PropertyChanged += SendingFinancialStatementInfo_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// True only when a sending record exists and carries a non-empty reference number; a null
        /// record or an empty string both count as not sent.
        /// </summary>
        public bool KasApiReferenceNumberExists
            => SendingFinancialStatementInfo != null && !String.IsNullOrEmpty(SendingFinancialStatementInfo.ReferenceNumber);

        public bool ShowUpo
        {
            get { return flHhkXo2VM; }
            private set { flHhkXo2VM = value; }
        }

        /// <summary>
        /// Creates empty collections and a fresh cancellation source so bindings never see null
        /// before the full constructor assigns dependencies.
        /// </summary>
        public FinancialStatementViewModel()
        {
            StepsManager = new StepsManager();
            SendingKasPackageMessages = new ObservableCollection<SendingKasPackageStatus>();
            InitRequestSignatures = new ObservableCollection<XmlSignatureProperties>();
            FinancialStatementSignatures = new ObservableCollection<XmlSignatureProperties>();
            FinancialStatementSignaturesAdditionalInfo = new ObservableCollection<SigningPerson>();
            AdditionalDocuments = new ObservableCollection<Document>();
            // A new cancellation source per instance lets pending asynchronous work of this screen
            // be cancelled independently.
            CTahtHBAo8 = new CancellationTokenSource();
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
            Noiu1BWia0 = xmlSignaturesManager;
            keihiWggAd = numberOfTriesToGetUpo;
            gFUh9DkEYM = financialStatementFileSizeValidator;
            IxohFcQd7e = initRequestFileSizeValidator;
            tGfhPprry8 = packageSaver;
            // Unsubscribing before subscribing keeps a saver shared between view models from
            // invoking this handler more than once per event.
            tGfhPprry8.PackageHasChangesToSaveEvent -= _packageSaver_PackageHasChangesToSaveEvent;
            tGfhPprry8.PackageHasChangesToSaveEvent += _packageSaver_PackageHasChangesToSaveEvent;
            qW5hHyIur3 = documentUpdater;
            n74hnjg8X9 = upoManager;
            G8rhQtIl3P = kasApiClient;
            iBdhKOBE27 = kasApiSendingInfoManager;
            KasApiConfiguration = kasApiConfig;
            WindowTitle = windowTitle;
            OkEhTP5voQ = xmlXsdValidator;
            sMwhg7aZhS = financialStatementGenerator;
            QNYhfeS2Yh = filesManager;
            StepsManager = stepsManager;

            Type additionalDocumentKindType = typeof(AdditionalDocumentKind);
            // Statement and AuditorsReport are left out of the kinds offered to the user, so the
            // choice list never contains them.
            var kindsToExclude = new[] { AdditionalDocumentKind.Statement, AdditionalDocumentKind.AuditorsReport };

            // The query is deferred; the enum values are filtered again each time the list is
            // enumerated.
            AdditionalDocumentsKindToChoose = Enum.GetValues(additionalDocumentKindType).Cast<AdditionalDocumentKind>()
                .Where(kind => !kindsToExclude.Contains(kind));

            // Initialize runs before the collections are taken from the files manager, so anything
            // it sets on AdditionalDocuments or the signing persons is replaced when a files
            // manager is present.
            Initialize();

            // Without a files manager the empty collections created by the parameterless
            // constructor stay in place and no collection change handlers are attached.
            if (QNYhfeS2Yh != null)
            {
                // The view model binds to the files manager's own collections, so edits made here
                // change that object's state directly.
                AdditionalDocuments = QNYhfeS2Yh.AdditionalDocuments;
                AdditionalDocuments.CollectionChanged -= AdditionalDocuments_CollectionChanged;
                AdditionalDocuments.CollectionChanged += AdditionalDocuments_CollectionChanged;

                FinancialStatementSignaturesAdditionalInfo = QNYhfeS2Yh.FinancialStatementSignaturesAdditionalInfo;
                FinancialStatementSignaturesAdditionalInfo.CollectionChanged -= FinancialStatementSignaturesAdditionalInfo_CollectionChanged;
                FinancialStatementSignaturesAdditionalInfo.CollectionChanged += FinancialStatementSignaturesAdditionalInfo_CollectionChanged;
            }

            // Restores the last known sending state so reopening the screen shows an already filed
            // package; with no sending info manager the state stays null.
            SendingFinancialStatementInfo = iBdhKOBE27?.GetLastSendingInfo();
            MCphzU4raZ = additionalDocumentsManager;
        }

        private void FinancialStatementSignaturesAdditionalInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // This notification is raised on every add, remove or reset so dependent bindings
            // re-evaluate.
            OnPropertyChanged("SEKR2ISKxmajYEi7V81");

            // Each added person gets exactly one PropertyChanged subscription, using the same
            // detach-then-attach pattern.
            if (e.NewItems != null)
            {
                foreach (SigningPerson signingPerson in e.NewItems)
                {
                    signingPerson.PropertyChanged -= signingPerson_PropertyChanged;
                    signingPerson.PropertyChanged += signingPerson_PropertyChanged;
                }
            }

            // Removed persons are unhooked so they no longer forward changes. A Reset carries no
            // OldItems, so persons cleared that way keep their subscription.
            if (e.OldItems != null)
            {
                foreach (SigningPerson signingPerson in e.OldItems)
                {
                    signingPerson.PropertyChanged -= signingPerson_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Forwards a person's change under the person's own property name as well as the aggregate
        /// notification, so bindings on this view model with a matching name also refresh.
        /// </summary>
        private void signingPerson_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("SEKR2ISKxmajYEi7V81");
            OnPropertyChanged(e.PropertyName);
        }
    }
}

/*
 * Holds the state of a window that shows a package of documents, lets the user filter and pick
 * among them, and keeps that state in step with WPF data binding. Bound properties such as Bramka,
 * HideFilters, DokumentZaznaczony and Package store a new value and raise PropertyChanged only
 * when the value differs from the stored one. Two internal flags feed outside listeners: a change
 * to the save-needed flag raises PackageHasChangesToSaveEvent, and a change to the closing flag is
 * copied to the printing provider. The private constructor prepares the grid view model, the
 * status texts and the XML signatures manager. It also wires the save-needed provider so that each
 * change it reports calls UstawStan(true).
 */
namespace IxraVo
{
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Enums;
    using ClassExtensionProject;
    using DostawcaDrukowProject.Calculations.Helpers;
    using DostawcaDrukowProject.Interfaces;
    using DostawcaDrukowProject.Saving;
    using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
    using DrukProject.ElectronicFinancialStatements.Interfaces;
    using DrukProject.Entities.Package;
    using DrukProject.Entities.Package.Saving;
    using ElectronicFinancialStatements.ExportPdf;
    using EksportDrukow.Interfaces;
    using Nordazo.XmlTools.Signatures;
    using KonfiguracjaUzytkownikaProjekt;
    using IxraVo.Klasy;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using WzoryDrukowDrukowanie.Interfaces;
    using IPackageSaver = DrukProject.Entities.Package.Saving.IPackageSaver;

    /// <summary>
    /// Interaction logic for OknoModulEDeklaracje.xaml
    /// </summary>
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
    {
        #region Private fields

        /// <summary>
        /// Readonly settings and services: they can only be assigned in a constructor of this class
        /// and stay fixed for the window's lifetime.
        /// </summary>
        private readonly bool czyTerminalPracuje;
        private readonly bool mozeUzytkownikArchiwizowacDokumenty;
        private readonly string bramkaNaKomputerze;
        private readonly bool pokazZasobyBramki;
        private readonly bool automatyczneAktualizowanieDeklaracjiWeReszcieProgramu;
        private readonly UstawieniaEDeklaracje ustawieniaEDeklaracje;
        private readonly string customerId;
        private readonly string loginBramki;
        /// <summary>
        /// Not readonly, unlike most fields around it, so it can be replaced after construction.
        /// </summary>
        private IUpoProvider upoProvider;
        private readonly string guidIdentyfikujacyModulEDeklaracje;
        private readonly TrybyAplikacji trybPracyProgramu;
        private readonly IPackageFormsManipulator packageFormsManipulator;
        private readonly IWsHelper webServicesHelper;
        private readonly IDrukowanieWspolne specialPrintingManager;
        private readonly DataGridViewModel gridViewModel;
        private readonly string dokumentNieodebranyOpis;
        private readonly string dokumentOczekujacyOpis;
        private readonly string dokumentPrzyjnetyOpis;
        private readonly string dokumentBrakUpoOpis;
        private readonly string dokumentPrzetworzonyOpis;
        private readonly string dokumentOdebranyOpis;
        private readonly string managerArchiwumADodacWydrukFormularza;
        private readonly ITextsProvider textsProvider;
        private readonly IUpoFactory upoFactory;
        private readonly IPackageStoreDeclarationId storeId;
        private readonly ApplicationInfo applicationInfo;
        /// <summary>
        /// Not readonly either; both can be set or replaced after construction.
        /// </summary>
        private IAdditionalDocumentsManager additionalDocumentsManager;
        private ObservableCollection<Document> additionalDocuments;

        #endregion
        #region Public properties
        /// <summary>
        ///     Additional documents attached to the package
        /// </summary>
        public ObservableCollection<Document> AdditionalDocuments
        {
            get
            {
                // Hands out the stored collection itself, so callers that add or remove items
                // change the window's own list.
                return additionalDocuments;
            }
            set
            {
                // Replacing the whole collection raises no PropertyChanged. Only adds and removes
                // inside an ObservableCollection reach bindings, through its own
                // CollectionChanged.
                additionalDocuments = value;
            }
        }
        #endregion
        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private BitmapImage BmpImage;
        private BitmapImage BmpImageOptima;
        private int ilosc_dokumentow;
        private string filtrBramka;
        private bool hideFilters;
        private Guid ViewId;
        private Dokument dokumentZaznaczony;
        /// <summary>
        /// Together with the next field, keeps a grid column and a sort direction so that a sort
        /// order can be remembered.
        /// </summary>
        private DataGridColumn sortowanaKolumna;
        private ListSortDirection kierunekSortowania;
        public string Bramka
        {
            get
            {
                return filtrBramka;
            }
            set
            {
                // Strings compare by value here, so setting the same text again raises nothing.
                if (value != filtrBramka)
                {
                    filtrBramka = value;
                    // The name passed to OnPropertyChanged comes from MembersOf<...>.GetName
                    // applied to the lambda rather than from a literal, so it is not written as a
                    // string here.
                    this.OnPropertyChanged(MembersOf<OknoModulEDeklaracje>.GetName(x => x.Bramka));
                }
            }
        }
        public bool HideFilters
        {
            get
            {
                return hideFilters;
            }
            set
            {
                // Only a real change from true to false or back notifies the bindings.
                if (value != hideFilters)
                {
                    hideFilters = value;
                    this.OnPropertyChanged(MembersOf<OknoModulEDeklaracje>.GetName(x => x.HideFilters));
                }
        }
        }
        public Dokument DokumentZaznaczony
        {
            get
            {
                return this.dokumentZaznaczony;
            }
            set
            {
                    if (value != this.dokumentZaznaczony)
                    {
                        this.dokumentZaznaczony = value;
                        this.OnPropertyChanged(MembersOf<OknoModulEDeklaracje>.GetName(x => x.DokumentZaznaczony));
                }
            }
        }

        private string ActiveDocumentNumber
        {
            get
            {
                return "Nordazo " + Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// The printing provider and aplikacjeId together locate the open form that
        /// otwartyDrukEDeklaracji reads.
        /// </summary>
        private DostawcaDrukowDruki.Entities.DostawcaDrukowDruki printingProvider;
        private Package pakietDokumentow;
        private Guid aplikacjeId;

        // Set by the constructors (OknoModulEDeklaracje.Constructors.cs) and the package and UPO steps. The first five,
        // the licence and footer inputs (commercial licence, free activation, product name, footer switches), keep the
        // names the pieces use.
        private bool sulDDVHhyr;
        private bool mUPDF0E0xh;
        private string KhVDbjeNgU;
        private bool vosDgQEilQ;
        private bool LFGDATJIfa;
        private Guid mainFormId;
        private string plikXml;
        private string plikNordazo;
        private Guid guidUpo;
        private string declarationDocumentId;
        private int wybranyDokumentId;
        // Texts the pieces show on the send button and its tooltip under these names, with no readable twin and no
        // text in the sources: placeholders made of their names.
        private readonly string iOxDtPkYin = "#iOxDtPkYin";
        private readonly string OKtDKGNFx7 = "#OKtDKGNFx7";
        private readonly string xjwDYnDDrm = "#xjwDYnDDrm";
        private readonly string AHLDuGUgf7 = "#AHLDuGUgf7";
        private readonly string Ls5DnZp245 = "#Ls5DnZp245";
        private readonly string usSDvr7cdp = "#usSDvr7cdp";
        private readonly string LZ4D4sIKa2 = "#LZ4D4sIKa2";

        /// <summary>The hidden-string getter the pieces call: decodes nothing, gives a placeholder made of the id.</summary>
        private static string lxgjpP2vjT5BRkx4e0t(int id)
        {
            return "#" + id;
        }

        public Package Package
        {
            get
            {
                return pakietDokumentow;
            }
            set
            {
                if (value != pakietDokumentow)
                {
                    pakietDokumentow = value;
                    this.OnPropertyChanged(MembersOf<OknoModulEDeklaracje>.GetName(x => x.Package));
                }
            }
        }

        private DostawcaDrukowProject.Entities.OtwartyDruk otwartyDrukEDeklaracji
        {
            get
            {
                // Yields null in two cases: no provider has been set, or the provider reports no
                // form for aplikacjeId. Callers must handle null.
                if (this.printingProvider != null)
                {
                    if (this.printingProvider.JestDruk(this.aplikacjeId))
                    {
                        // The result of DrukPobierz is cast to OtwartyDruk. A result of any other
                        // type would throw InvalidCastException instead of giving null.
                        return (DostawcaDrukowProject.Entities.OtwartyDruk)this.printingProvider.DrukPobierz(this.aplikacjeId);
                    }
                }
                return null;
            }
        }

        internal bool czyPakietMusiZostacZapisany
        {
            get
            {
                return czyPakietDokumentowMusiBycZapisany;
            }
            private set
            {
                // Returns early on an unchanged value, so listeners hear only transitions. For
                // example, setting true twice raises the event once.
                if (czyPakietDokumentowMusiBycZapisany == value)
                {
                    return;
                }
                else
                {
                    czyPakietDokumentowMusiBycZapisany = value;
                    if (PackageHasChangesToSaveEvent != null)
                    {
                        // The event arguments carry the new flag value, so a subscriber can tell a
                        // false-to-true change from a true-to-false one.
                        PackageHasChangesToSaveEvent(this, new PackageHasChangesToSaveEventArgs(czyPakietDokumentowMusiBycZapisany));
                    }
                }
            }
        }

        /// <summary>
        ///     Event for checking  whether package has changed and whether it should be saved
        /// </summary>
        public event EventHandler<PackageHasChangesToSaveEventArgs> PackageHasChangesToSaveEvent;
        /// <summary>
        /// Internal backing field. Assigning it directly skips PackageHasChangesToSaveEvent, so
        /// code that wants listeners told should use the property.
        /// </summary>
        internal bool czyPakietDokumentowMusiBycZapisany;

        internal bool czyTrwaZamykanieProgramu
        {
            get
            {
                // The closing flag is stored in mozeNastapicZmianaPakietu despite that field's
                // name.
                return mozeNastapicZmianaPakietu;
            }
            private set
            {
                if (mozeNastapicZmianaPakietu != value)
                {
                    mozeNastapicZmianaPakietu = value;
                    // The flag is pushed to the provider only on a change and only when a provider
                    // exists. A provider set later does not receive the current value from this
                    // setter.
                    if (printingProvider != null)
                    {
                        printingProvider.TrwaZamykanieOknaProgramu = value;
                    }
                }
            }
        }
        private bool mozeNastapicZmianaPakietu;

        /// <summary>
        /// A plain auto-property: assigning a new list notifies no bindings.
        /// </summary>
        public List<CreationDateFilterItem> CreationDateFilterList { get; set; }
        public bool PackageHaveAdditionalDocuments
        {
            get
            {
                return packageHaveAdditionalDocuments;
            }
            private set
            {
                // Unlike the other setters, this one raises PropertyChanged on every set, even
                // when the value is unchanged.
                packageHaveAdditionalDocuments = value;
                OnPropertyChanged("PackageHaveAdditionalDocuments");
            }
        }
        private bool packageHaveAdditionalDocuments;
        /// <summary>
        /// Keeps an id for the current item apart from ViewId, mainFormId and guidUpo.
        /// </summary>
        private Guid currentId;
        private readonly PackageNeedsToBeSavedInfoProvider packageNeedsToBeSavedInfoProvider;

        #region Xml signing
        private readonly XmlSignaturesManager xmlSignaturesManager;
        #endregion

        /// <summary>
        ///     Constructor
        /// </summary>
        private OknoModulEDeklaracje()
        {
            // The constructor is private, so it can only run from inside this class, for example
            // chained from another of its constructors.
            gridViewModel = new DataGridViewModel();

            // Environment.NewLine splits these status texts over two lines, with the qualifier in
            // brackets on the second line.
            dokumentNieodebranyOpis = "Wysłany" + Environment.NewLine + " (nie pobrany)";
            dokumentOczekujacyOpis = "Przyjęty" + Environment.NewLine + " (nie odebrany)";
            dokumentPrzyjnetyOpis = "Przyjęty";
            dokumentBrakUpoOpis = "Nie pobrane";
            dokumentPrzetworzonyOpis = "Odebrany" + Environment.NewLine + " (przetworzony)";
            // This status shows the same text as dokumentPrzyjnetyOpis, so users cannot tell the
            // two statuses apart by text alone.
            dokumentOdebranyOpis = "Przyjęty";
            // A lead-in placed before a message body, saying that the message was also mailed to
            // the archive manager.
            managerArchiwumADodacWydrukFormularza = @"Poniższa wiadomość została także wysłana na adres mailowy managera archiwum" + Environment.NewLine + "Treść wiadomości:";

            packageNeedsToBeSavedInfoProvider = new PackageNeedsToBeSavedInfoProvider();
            // Subscribes before the constructor returns, so every report from the provider from
            // then on reaches the handler below.
            packageNeedsToBeSavedInfoProvider.PacakgeNeedsToBeSaved += PackageNeedsToBeSavedInfoProvider_PropertyChanged;

            xmlSignaturesManager = new XmlSignaturesManager();
        }

        /// <summary>
        /// The package reports a change that has to be saved.
        /// </summary>
        private void PackageNeedsToBeSavedInfoProvider_PropertyChanged(object sender, EventArgs e)
        {
            // This handler only ever passes true. It marks the state as needing a save on each
            // report and never clears it.
            UstawStan(true);
        }
    }
}

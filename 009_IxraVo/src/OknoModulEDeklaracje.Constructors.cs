/*
 * Builds and prepares the e-declarations window. Each constructor runs the parameterless
 * constructor first, then creates the AdditionalDocuments collection, initializes the XAML
 * components and the month and archive filters, and stores the injected services and flags in
 * fields. After that it fills the year, month and archive filters, binds the document list tab to
 * gridViewModel, updates the view and loads the type and status filters. The constructor taking a
 * declaration document id chains to the shorter constructor and then adds that document to the
 * list. loadUpoProvider and LoadFormsToSend are called later, once a document is selected, and
 * both read DokumentZaznaczony.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using Ionic.Zip;
using KonfiguracjaUzytkownikaProjekt;
using DrukProject.Entities;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DrukProject.Helpers;
using IxraVo.Klasy;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using WzoryDrukowDrukowanie.Interfaces;
using WzoryDrukowUstawienia;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ElectronicFinancialStatementsManageAdditionalInformation;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using StatusOperacji;
using System.Web.Services.Protocols;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using ElectronicFinancialStatements;
using ElectronicFinancialStatements.ExportPdf;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using ExceptionExtensionProject;

namespace IxraVo
{
    /// <summary>
    /// Interaction logic for OknoModulEDeklaracje.xaml
    /// </summary>
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
    {
        #region constructor

        /// <summary>
        /// This is the only constructor that receives a document, the XML paths, an archive path
        /// and a main form id, so it is the only one that sets DokumentZaznaczony, plikXml,
        /// plikNordazo and mainFormId.
        /// </summary>
        public OknoModulEDeklaracje(Dokument dokument,
            TrybyAplikacji trybProgramu,
            string plikXml,
            string plikNordazo,
            bool aplikacjaJestKomercyjna,
            UstawieniaEDeklaracje ustawieniaEDeklaracje,
            IPackageFormsManipulator packageFormsManipulator,
            IDrukowanieWspolne drukowanieWspolne,
            bool rodzajAktywacjiDarmowy,
            string assemblyProdukt,
            bool drukujInformacjaNordazo,
            bool czyWylaczoneDrukowanieStopki,
            IWsHelper wsHelper,
            EksportDrukow.Interfaces.ITextsProvider formsExportTextProvider,
            string archiveToSendFilePath,
            IUpoFactory upoFactory,
            IPackageStoreDeclarationId packageStoreDecalarationId,
            ApplicationInfo applicationInfo,
            Guid mainFormId)
            : this()
        {
            // The collection is created once here, before InitializeComponent. LoadFormsToSend
            // only clears and refills this same instance and never replaces it.
            this.AdditionalDocuments = new ObservableCollection<Document>();

            this.InitializeComponent();

            this.InitializeMonthFilter();

            this.InitializeArchiveFilter();

            this.textsProvider = formsExportTextProvider;
            this.upoFactory = upoFactory;
            this.storeId = packageStoreDecalarationId;
            this.applicationInfo = applicationInfo;
            this.DokumentZaznaczony = dokument;
            this.trybPracyProgramu = trybProgramu;
            this.plikXml = plikXml;
            this.plikNordazo = plikNordazo;
            this.sulDDVHhyr = aplikacjaJestKomercyjna;
            this.ustawieniaEDeklaracje = ustawieniaEDeklaracje;
            this.packageFormsManipulator = packageFormsManipulator;
            this.webServicesHelper = wsHelper;
            this.specialPrintingManager = drukowanieWspolne;
            this.mUPDF0E0xh = rodzajAktywacjiDarmowy;
            this.KhVDbjeNgU = assemblyProdukt;
            this.vosDgQEilQ = drukujInformacjaNordazo;
            this.LFGDATJIfa = czyWylaczoneDrukowanieStopki;
            this.mainFormId = mainFormId;

            // LoadYearMonthComboBoxes reads ustawieniaEDeklaracje and indexes
            // comboBoxMonthFilter.Items and comboBoxArchiveFilter.Items[1]. It must therefore run
            // after the field assignments above and after the combo boxes have been filled.
            this.LoadYearMonthComboBoxes();

            // Only this constructor passes a path to AddRelatedFile, and it does so before the
            // view is updated.
            this.AddRelatedFile(archiveToSendFilePath);

            // The tab is bound to the same gridViewModel whose year, month and archive filters
            // LoadYearMonthComboBoxes has just set and refreshed.
            this.ListaDokumentowTabItem.DataContext = this.gridViewModel;

            this.UpdateView();

            this.LoadFilters();
        }

        /// <summary>
        /// Has no document, XML paths, archive path or main form id, so DokumentZaznaczony is left
        /// unset here. The declaration-id constructor chains here and passes null as
        /// packageDecalarationId, which leaves storeId null.
        /// </summary>
        public OknoModulEDeklaracje(TrybyAplikacji trybProgramu,
            bool aplikacjaJestKomercyjna,
            UstawieniaEDeklaracje ustawieniaEDeklaracje,
            IPackageFormsManipulator packageFormsManipulator,
            IDrukowanieWspolne drukowanieWspolne,
            bool rodzajAktywacjiDarmowy,
            string assemblyProdukt,
            bool drukujInformacjaNordazo,
            bool czyWylaczoneDrukowanieStopki,
            IWsHelper wsHelper,
            EksportDrukow.Interfaces.ITextsProvider formsExportTextProvider,
            IUpoFactory upoFactory,
            IPackageStoreDeclarationId packageDecalarationId,
            ApplicationInfo applicationInfo)
            : this()
        {
            this.storeId = packageDecalarationId;
            this.applicationInfo = applicationInfo;
            this.AdditionalDocuments = new ObservableCollection<Document>();

            this.InitializeComponent();

            this.InitializeMonthFilter();

            this.InitializeArchiveFilter();

            this.textsProvider = formsExportTextProvider;
            this.upoFactory = upoFactory;
            this.trybPracyProgramu = trybProgramu;
            this.sulDDVHhyr = aplikacjaJestKomercyjna;
            this.ustawieniaEDeklaracje = ustawieniaEDeklaracje;
            this.packageFormsManipulator = packageFormsManipulator;
            this.webServicesHelper = wsHelper;
            this.specialPrintingManager = drukowanieWspolne;
            this.mUPDF0E0xh = rodzajAktywacjiDarmowy;
            this.KhVDbjeNgU = assemblyProdukt;
            this.vosDgQEilQ = drukujInformacjaNordazo;
            this.LFGDATJIfa = czyWylaczoneDrukowanieStopki;

            this.LoadYearMonthComboBoxes();

            this.ListaDokumentowTabItem.DataContext = this.gridViewModel;

            this.UpdateView();

            this.LoadFilters();
        }

        /// <summary>
        /// Opens the window on the declaration document that the package keeps for its main form (the main window's
        /// e-declarations v2 mode): the list holds that document.
        /// </summary>
        public OknoModulEDeklaracje(string declarationDocumentId,
            TrybyAplikacji trybProgramu,
            bool aplikacjaJestKomercyjna,
            UstawieniaEDeklaracje ustawieniaEDeklaracje,
            IPackageFormsManipulator packageFormsManipulator,
            IDrukowanieWspolne drukowanieWspolne,
            bool rodzajAktywacjiDarmowy,
            string assemblyProdukt,
            bool drukujInformacjaNordazo,
            bool czyWylaczoneDrukowanieStopki,
            IWsHelper wsHelper,
            EksportDrukow.Interfaces.ITextsProvider formsExportTextProvider,
            IUpoFactory upoFactory,
            ApplicationInfo applicationInfo)
            : this(trybProgramu, aplikacjaJestKomercyjna, ustawieniaEDeklaracje, packageFormsManipulator, drukowanieWspolne, rodzajAktywacjiDarmowy,
                assemblyProdukt, drukujInformacjaNordazo, czyWylaczoneDrukowanieStopki, wsHelper, formsExportTextProvider, upoFactory, null, applicationInfo)
        {
            // The id is stored only after the chained constructor has finished, including
            // UpdateView and LoadFilters, so loading the document from the database is the last
            // step of construction.
            this.declarationDocumentId = declarationDocumentId;
            this.loadListaDokumentowZKancelari();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Adds the document identified by declarationDocumentId from the database to the list; an empty or
        /// null value leaves the list unchanged, and AddIfNotExists keeps a repeated call from
        /// adding a duplicate.
        /// </summary>
        private void loadListaDokumentowZKancelari()
        {
            if (!string.IsNullOrEmpty(this.declarationDocumentId))
            {
                var document = DocumentExistInDeclarationsInformationProvider.GetDocumentFromDatabase(this.declarationDocumentId);
                this.gridViewModel.LoadExistingDocument(document);
            }
        }

        /// <summary>
        /// Creates the UPO provider lazily and replaces it only when the selected document needs a
        /// different UpoType. A financial statement always needs UPO_FINANCIAL_STATEMENT; any other
        /// document needs its TypDokumentuUpoEnum. For example, if the provider holds
        /// UPO_FINANCIAL_STATEMENT and a non-financial document is then selected, a new provider is
        /// created for that document's type. DokumentZaznaczony is read without a null check, so a
        /// document must already be selected.
        /// </summary>
        private void loadUpoProvider()
        {
            if (this.upoProvider == null)
            {
                if (this.DokumentZaznaczony.DocumentIsFinancialStatement)
                {
                    this.upoProvider = this.upoFactory.CreateUpoProvider(UpoType.UPO_FINANCIAL_STATEMENT, this.applicationInfo);
                }
                else
                {
                    this.upoProvider = this.upoFactory.CreateUpoProvider(this.DokumentZaznaczony.TypDokumentuUpoEnum, this.applicationInfo);
                }
                // A provider that was just created already matches the document, so the type
                // comparison below is skipped.
                return;
            }

            if (this.DokumentZaznaczony.DocumentIsFinancialStatement)
            {
                if (this.upoProvider.UpoType != UpoType.UPO_FINANCIAL_STATEMENT)
                {
                    this.upoProvider = this.upoFactory.CreateUpoProvider(UpoType.UPO_FINANCIAL_STATEMENT, this.applicationInfo);
                }
            }
            else if (this.upoProvider.UpoType != this.DokumentZaznaczony.TypDokumentuUpoEnum)
            {
                this.upoProvider = this.upoFactory.CreateUpoProvider(this.DokumentZaznaczony.TypDokumentuUpoEnum, this.applicationInfo);
            }
        }

        private void LoadFilters()
        {
            // Cast turns the non-generic Array from Enum.GetValues into a typed sequence.
            // SelectedIndex 0 picks the first enum value in declaration order.
            this.comboBoxDocumentTypeFilter.ItemsSource = Enum.GetValues(typeof(DeclarationType)).Cast<DeclarationType>();
            this.comboBoxDocumentTypeFilter.SelectedIndex = 0;

            this.comboBoxDocumentStatusFilter.ItemsSource = Enum.GetValues(typeof(DocumentStatus)).Cast<DocumentStatus>();
            this.comboBoxDocumentStatusFilter.SelectedIndex = 0;

            // The relative Uris are resolved against the application's resources.
            this.BmpImage = new BitmapImage(new Uri(@"/Resources/Oczko100_7.png", UriKind.Relative));
            this.BmpImageOptima = new BitmapImage(new Uri(@"/Resources/nordazo_zlote.ico", UriKind.Relative));
        }

        /// <summary>
        /// Refills AdditionalDocuments from the package's KasFilesManager. This happens only when
        /// the selected document is a financial statement and the package has at least one
        /// additional document; otherwise the list stays empty and PackageHaveAdditionalDocuments
        /// is false.
        /// </summary>
        private void LoadFormsToSend()
        {
            // On the first call no handler is attached yet, so this Clear raises no property
            // notification. On later calls it raises one notification through
            // People_CollectionChanged.
            this.AdditionalDocuments.Clear();

            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this method runs.
            this.AdditionalDocuments.CollectionChanged -= this.People_CollectionChanged;
            this.AdditionalDocuments.CollectionChanged += this.People_CollectionChanged;

            //dodanie informacji o załączonych dokumentach
            if (this.DokumentZaznaczony == null ||
                !this.DokumentZaznaczony.DocumentIsFinancialStatement ||
                this.Package == null ||
                this.Package.KasFilesManager == null ||
                this.Package.KasFilesManager.AdditionalDocuments == null ||
                !this.Package.KasFilesManager.AdditionalDocuments.Any())
            {
                this.PackageHaveAdditionalDocuments = false;
            }
            else
            {
                this.PackageHaveAdditionalDocuments = true;
                // The condition above checks Package, while the loop reads pakietDokumentow.
                foreach (var item in this.pakietDokumentow.KasFilesManager.AdditionalDocuments)
                {
                    // Each Add fires CollectionChanged, so three documents raise three
                    // notifications for AdditionalDocuments.
                    this.AdditionalDocuments.Add(item);
                }
            }

            // Both controls take the window itself as their DataContext, so their bindings resolve
            // against the window's properties, such as AdditionalDocuments and
            // PackageHaveAdditionalDocuments.
            this.gridAdditionalDocuments.DataContext = this;

            this.additionalDocumentsItemsControl.DataContext = this;
            // Forces a layout pass now rather than waiting for the next one.
            this.additionalDocumentsItemsControl.UpdateLayout();
        }

        /// <summary>
        /// Forwards every change to the collection, whatever its kind, as a change of the
        /// AdditionalDocuments property.
        /// </summary>
        private void People_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("AdditionalDocuments");
        }

        /// <summary>
        /// Builds the creation-date filter list in this order: "Wszystkie", the current-year entry,
        /// one entry per year counting down from the current year, then the last-12-months entry.
        /// With current year Y and DeclarationsFilterNumerOfYears equal to 3, the years added are
        /// Y, Y-1 and Y-2, so Y appears twice under different Ids. A count of zero or less adds no
        /// year entries.
        /// </summary>
        private void LoadYearMonthComboBoxes()
        {
            try
            {
                this.CreationDateFilterList = new List<CreationDateFilterItem>();

                CreationDateFilterItem allDatesFilterOption = new CreationDateFilterItem
                {
                    Id = CreationDateFilterItem.AllMonthsValue,
                    Text = "Wszystkie"
                };
                this.CreationDateFilterList.Add(allDatesFilterOption);

                DateTime today = DateTime.Today;
                int currentYear = today.Year;

                this.CreationDateFilterList.Add(new CreationDateFilterItem
                {
                    Id = CreationDateFilterItem.CurrentYearValue,
                    Text = CreationDateFilterItem.CurrentYearText,
                    Date = new DateTime(currentYear, 1, 1),
                    CompareYear = true
                });

                for (int i = 0; i < WzoryDrukowUstawienia.Ustawienia.DeclarationsFilterNumerOfYears; i++)
                {
                    int year = currentYear - i;

                    this.CreationDateFilterList.Add(new CreationDateFilterItem
                    {
                        Id = year.ToString(),
                        Text = year.ToString(),
                        Date = new DateTime(year, 1, 1),
                        CompareYear = true
                    });
                }

                // If now is month M of year Y, the entry's Date becomes day 1 of month M of year
                // Y-1, because the day is reset to 1 after going back 12 months.
                DateTime date12MonthAgo = DateTime.Now.AddMonths(-12);

                this.CreationDateFilterList.Add(new CreationDateFilterItem
                {
                    Id = CreationDateFilterItem.Last12MonthsValue,
                    Text = CreationDateFilterItem.Last12MonthsText,
                    Date = new DateTime(date12MonthAgo.Year, date12MonthAgo.Month, 1),
                    CompareYear = true
                });

                this.comboBoxYearFilter.DataContext = this;

                // The default is matched by Id against the stored setting. If that year has
                // dropped out of the range, the last-12-months entry is used instead, and
                // "Wszystkie" is the last resort.
                CreationDateFilterItem defaultDateFilterOption = this.CreationDateFilterList.FirstOrDefault(x => x.Id == this.ustawieniaEDeklaracje.CreationDateDefaultFilterId);

                //przy zmianie lat zakresu filtrów może zniknąć rok filtra domyślnego
                if (defaultDateFilterOption == null)
                {
                    defaultDateFilterOption = this.CreationDateFilterList.FirstOrDefault(x => x.Id == CreationDateFilterItem.Last12MonthsValue);
                }

                if (defaultDateFilterOption == null)
                {
                    defaultDateFilterOption = allDatesFilterOption;
                }

                // All three filters are set on the model first, so RefreshDokuments runs once with
                // the complete set. The archive filter value 1 matches the Items[1] selection
                // below.
                this.gridViewModel.SetYearFilter(defaultDateFilterOption);

                this.gridViewModel.SetMonthFilter(this.ustawieniaEDeklaracje.CreationMonthDefaultFilter);

                this.gridViewModel.SetArchiveFilter(1);

                this.gridViewModel.RefreshDokuments();

                // Each handler is detached while SelectedItem is set in code, so these
                // programmatic selections do not run the handlers and reapply filters that are
                // already set. Each handler is attached again right after.
                this.comboBoxYearFilter.SelectionChanged -= this.EDokumentyZestawienieComboBox_SelectionChanged;
                this.comboBoxYearFilter.SelectedItem = defaultDateFilterOption;
                this.comboBoxYearFilter.SelectionChanged += this.EDokumentyZestawienieComboBox_SelectionChanged;

                this.comboBoxMonthFilter.SelectionChanged -= this.OnSelectionChangedFilterMonth;
                // CreationMonthDefaultFilter is used as an index into the month items, so it must
                // lie within their range. An out-of-range value throws
                // ArgumentOutOfRangeException, which the catch below handles.
                this.comboBoxMonthFilter.SelectedItem = this.comboBoxMonthFilter.Items[this.ustawieniaEDeklaracje.CreationMonthDefaultFilter];
                this.comboBoxMonthFilter.SelectionChanged += this.OnSelectionChangedFilterMonth;

                this.comboBoxArchiveFilter.SelectionChanged -= this.OnSelectionChangedFilterArchivalDocuments;
                this.comboBoxArchiveFilter.SelectedItem = this.comboBoxArchiveFilter.Items[1];
                this.comboBoxArchiveFilter.SelectionChanged += this.OnSelectionChangedFilterArchivalDocuments;
            }
            catch (Exception ex)
            {
                // The list is still refreshed with whatever filters were set before the failure,
                // and then the error details are shown with this window as owner.
                this.gridViewModel.RefreshDokuments();

                WPFMessages.Error.Show("Wystąpił błąd podczas wczytywania numerów lat i miesięcy do filtrów.", ExceptionExtension.ErrorInfo(ex), this);
            }
        }

        #endregion

        #region WindowsEventHandler

        /// <summary>
        /// Detaches only the year combo box handler. The null check covers the case where the
        /// control field was never assigned.
        /// </summary>
        public void Dispose()
        {
            if (this.comboBoxYearFilter != null)
            {
                this.comboBoxYearFilter.SelectionChanged -= this.EDokumentyZestawienieComboBox_SelectionChanged;
            }
        }

        #endregion

    }
}

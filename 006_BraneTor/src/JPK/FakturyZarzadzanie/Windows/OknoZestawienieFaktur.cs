/*
 * Shows invoices read from the database in a grid, in one of several modes fixed at construction:
 * a plain list with saved filters, editing, import and delete, or a selection step before a JPK_FA
 * is generated. In list mode the filter comes from the user configuration and is written back on
 * closing. In the generating modes it comes from the caller. DocumentsFill queries and orders the
 * invoices, and in the generating modes it marks each one that is older than
 * MinimalnaWersjaDokumentu. When the generate command runs in GENERUJ mode, CheckObsoleteDocuments
 * opens a second instance of this window in INFORMUJ_O_NIAKTUALNYCH_FAKTURACH mode, and that
 * window's DialogResult decides whether the first one closes with a true result.
 */
namespace BraneTor.JPK.FakturyZarzadzanie.Windows {
    public partial class OknoZestawienieFaktur: System.Windows.Window, System.ComponentModel.INotifyPropertyChanged, BraneTor.JPK.Interfaces.IJPKSharedMethods {
        /// <summary>
        /// Backing value for WindowTitle. ConfigureWindow sets it for the current mode and then
        /// copies it into Title.
        /// </summary>
        private string windowTitle;
        /// <summary>
        /// One filter serves both the database query in DocumentsFill and the in-grid predicate. It
        /// stays null until SetFilter runs in the constructor.
        /// </summary>
        private KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr fakturaFiltrWybrany;
        private bool filtersShow;
        /// <summary>
        /// Created on first access through FakturyKolekcja and never replaced afterwards, only
        /// cleared and refilled.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<BazaKontrahentowProject.Proxy.FakturaProxy> fakturyKolekcja;
        /// <summary>
        /// The minimal JPK_FA version that invoices are compared against. The list-mode constructor
        /// passes null, and null or empty switches the comparison off in DocumentsFill.
        /// </summary>
        private readonly string minimalnaWersjaDokumentu;
        private readonly DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo;
        /// <summary>
        /// Set only by SetFilter in WYSWIETL_LISTE mode. Window_Closing saves the filter only when
        /// this is non-null, so the other modes never overwrite the saved filter.
        /// </summary>
        private KonfiguracjaUzytkownikaProjekt.KonfiguracjaFaktur konfiguracjaFaktur;
        /// <summary>
        /// Fixed at construction. It decides the layout, the filter source, the query flag, whether
        /// versions are checked, column sorting, and which commands are enabled.
        /// </summary>
        private readonly BraneTor.Enums.TrybDzialaniaJPK trybDzialania;
        /// <summary>
        /// Becomes the owner of the JPK_FA statements window opened from here, and is passed on to
        /// the nested window in CheckObsoleteDocuments.
        /// </summary>
        private readonly BraneTor.Okna.OknoGlowneAplikacja oknoGlowneAplikacja;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local so that an unsubscribe between the null test and the
        /// call can't make the call go to a null delegate.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Bound through DataContext = this. Like the next two properties, it raises
        /// PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        public string WindowTitle {
            get {
                return this.windowTitle;
            }
            set {
                if (this.windowTitle != value) {
                    this.windowTitle = value;
                    this.OnPropertyChanged("WindowTitle");
                }
            }
        }
        public KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr FakturaFiltrWybrany {
            get {
                return this.fakturaFiltrWybrany;
            }
            set {
                if (this.fakturaFiltrWybrany != value) {
                    this.fakturaFiltrWybrany = value;
                    this.OnPropertyChanged("FakturaFiltrWybrany");
                }
            }
        }
        public bool FiltersShow {
            get {
                return this.filtersShow;
            }
            set {
                if (this.filtersShow != value) {
                    this.filtersShow = value;
                    this.OnPropertyChanged("FiltersShow");
                }
            }
        }
        /// <summary>
        /// Always returns the same instance, so the grid binding survives every reload.
        /// DocumentsFill and the delete path only clear and refill it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BazaKontrahentowProject.Proxy.FakturaProxy> FakturyKolekcja {
            get {
                if (this.fakturyKolekcja == null) {
                    this.fakturyKolekcja = new System.Collections.ObjectModel.ObservableCollection<BazaKontrahentowProject.Proxy.FakturaProxy>();
                }
                return this.fakturyKolekcja;
            }
        }
        /// <summary>
        /// Column sorting is allowed in both generating modes. In WYSWIETL_LISTE and any other mode
        /// it is false.
        /// </summary>
        public bool CanUserSortColumns {
            get {
                if (this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.GENERUJ) {
                    return true;
                }
                return this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH;
            }
        }
        /// <summary>
        /// True only in the nested window that CheckObsoleteDocuments opens.
        /// </summary>
        public bool ShowWarningAboutDocumentsNeedToBeUpdated {
            get {
                return this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH;
            }
        }
        public string MinimalnaWersjaDokumentu {
            get {
                return this.minimalnaWersjaDokumentu;
            }
        }
        /// <summary>
        /// Opens the window in the given mode: the list with the saved filter, or the invoices of the given filter for a
        /// JPK_FA, read against the minimal document version.
        /// </summary>
        public OknoZestawienieFaktur(BraneTor.Enums.TrybDzialaniaJPK trybDzialania, BraneTor.Okna.OknoGlowneAplikacja oknoGlowneAplikacja, KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr fakturaFiltr, string minimalnaWersjaDokumentu, DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo) {
            // InitializeComponent must run first so that the named controls used by
            // ConfigureWindow and ConfigureFilters exist. SetFilter must come before
            // FilterCollection, because both the query and the predicate read FakturaFiltrWybrany.
            this.InitializeComponent();
            this.trybDzialania = trybDzialania;
            this.oknoGlowneAplikacja = oknoGlowneAplikacja;
            this.minimalnaWersjaDokumentu = minimalnaWersjaDokumentu;
            this.applicationInfo = applicationInfo;
            this.DataContext = this;
            this.ConfigureWindow();
            this.ConfigureFilters();
            this.SetFilter(fakturaFiltr);
            // As the refresh button: the invoices are read and the filter (NIPs, kind, currency) applied to the grid.
            this.FilterCollection(true);
        }
        /// <summary>
        /// List mode: the filter argument is null because SetFilter reads the saved one, and the
        /// minimal version is null, so no version checks run.
        /// </summary>
        public OknoZestawienieFaktur(BraneTor.Okna.OknoGlowneAplikacja oknoGlowneAplikacja, DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo): this(BraneTor.Enums.TrybDzialaniaJPK.WYSWIETL_LISTE, oknoGlowneAplikacja, null, null, applicationInfo) {
        }
        /// <summary>
        /// Both generating modes hide the filters, the edit panel and the toolbar and show the
        /// generate panel. List mode does the opposite. A mode with no case keeps the XAML
        /// defaults. A failure is reported in a message, and the window still opens.
        /// </summary>
        private void ConfigureWindow() {
            try {
                WzoryDrukowMechanizmy.DrukProgramMechanizmy.ToolBarRemoveArrow(this.toolBar1);
                switch (this.trybDzialania) {
                    case BraneTor.Enums.TrybDzialaniaJPK.GENERUJ:
                        this.FiltersShow = false;
                        this.stackPanelEdytujFaktury.Visibility = System.Windows.Visibility.Collapsed;
                        this.stackPanelGenerujJPKFA.Visibility = System.Windows.Visibility.Visible;
                        this.toolBar1.Visibility = System.Windows.Visibility.Collapsed;
                        this.WindowTitle = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65482);
                        WpfHelper.WpfHelper.SetHelpKeyword(this, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65498));
                        break;
                    case BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH:
                        this.FiltersShow = false;
                        this.stackPanelEdytujFaktury.Visibility = System.Windows.Visibility.Collapsed;
                        this.stackPanelGenerujJPKFA.Visibility = System.Windows.Visibility.Visible;
                        this.toolBar1.Visibility = System.Windows.Visibility.Collapsed;
                        this.WindowTitle = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65578);
                        WpfHelper.WpfHelper.SetHelpKeyword(this, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65498));
                        break;
                    case BraneTor.Enums.TrybDzialaniaJPK.WYSWIETL_LISTE:
                        this.FiltersShow = true;
                        this.stackPanelEdytujFaktury.Visibility = System.Windows.Visibility.Visible;
                        this.stackPanelGenerujJPKFA.Visibility = System.Windows.Visibility.Collapsed;
                        this.WindowTitle = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65362);
                        WpfHelper.WpfHelper.SetHelpKeyword(this, Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65402));
                        break;
                }
                // Copied after the switch. A mode without a case leaves WindowTitle null, so Title
                // becomes null as well.
                this.Title = this.WindowTitle;
            }
            catch (System.Exception ex) {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.ConfiguringWindowFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }
        /// <summary>
        /// BRAK_DANYCH gets a new empty filter, both generating modes use the caller's filter as
        /// given, and list mode uses the one stored in the user configuration. Any other mode
        /// leaves FakturaFiltrWybrany null.
        /// </summary>
        private void SetFilter(KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr fakturaFiltr) {
            try {
                switch (this.trybDzialania) {
                    case BraneTor.Enums.TrybDzialaniaJPK.BRAK_DANYCH:
                        this.FakturaFiltrWybrany = new KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr();
                        break;
                    case BraneTor.Enums.TrybDzialaniaJPK.GENERUJ:
                    case BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH:
                        this.FakturaFiltrWybrany = fakturaFiltr;
                        break;
                    case BraneTor.Enums.TrybDzialaniaJPK.WYSWIETL_LISTE:
                        // Keeping the configuration object lets Window_Closing store the edited
                        // filter back into it.
                        this.konfiguracjaFaktur = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja.KonfiguracjaFaktur;
                        this.FakturaFiltrWybrany = this.konfiguracjaFaktur.FakturaFiltr;
                        break;
                }
            }
            catch (System.Exception ex) {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.SettingFilterFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }
        private void ConfigureFilters() {
            try {
                // Each combo box lists every value of its enum, so a new enum member shows up
                // without any change here.
                this.comboBoxDateCompareKind.ItemsSource = System.Enum.GetValues(typeof (KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra));
                this.comboBoxWaluta.ItemsSource = System.Enum.GetValues(typeof (KonfiguracjaUzytkownikaProjekt.Enums.Waluty));
                this.comboBoxRodzajFaktury.ItemsSource = System.Enum.GetValues(typeof (KonfiguracjaUzytkownikaProjekt.Enums.RodzajFaktury));
            }
            catch (System.Exception ex) {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.FilterConfigurationFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }
        /// <summary>
        /// Sets a wait cursor, opens a session and first checks whether any invoice exists at all.
        /// It then queries with the current filter, orders the results, optionally checks versions,
        /// regroups and marks invoices that need updating, and refreshes the grid. The session is
        /// disposed in the finally block, and the cursor is reset at the end on every path.
        /// </summary>
        public void DocumentsFill() {
            try {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                NHibernate.ISession session = BazaKontrahentowProject.NHibernateSessionManager.Instance.GetSession();
                try {
                    bool invoiceExists;
                    // When there are no invoices at all, the "no invoices" text is shown instead
                    // of the "no filter results" text used further down.
                    BazaKontrahentowProject.Entities.Helpers.FakturaHelper.CheckIfInvoiceExist(session, null, false, out invoiceExists);
                    if (invoiceExists) {
                        // The second argument is true only in GENERUJ mode. The filter is passed
                        // along with it, so the database query already narrows the rows before the
                        // grid predicate runs.
                        System.Collections.Generic.IEnumerable<BazaKontrahentowProject.Entities.Faktura> download = BazaKontrahentowProject.Entities.Helpers.FakturaHelper.Lista(session, this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.GENERUJ, this.fakturaFiltrWybrany);
                        // Newest issue date comes first, and a higher Id breaks ties. For example,
                        // two invoices dated the same day with Id 5 and Id 8 are shown as 8, then
                        // 5.
                        download = System.Linq.Enumerable.ThenByDescending(System.Linq.Enumerable.OrderByDescending(download, (BazaKontrahentowProject.Entities.Faktura x) => x.DataWystawienia), (BazaKontrahentowProject.Entities.Faktura x) => x.Id);
                        this.FakturyKolekcja.Clear();
                        if (System.Linq.Enumerable.Any(download)) {
                            this.oknoBrakWynikowWyszukiwania.Visibility = System.Windows.Visibility.Collapsed;
                            this.oknoBrakWynikowWyszukiwania.Text = string.Empty;
                            // Versions are checked only in the two generating modes. List mode
                            // doesn't set IsObsolete here.
                            bool checkVersions = this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.GENERUJ || this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH;
                            foreach (BazaKontrahentowProject.Entities.Faktura faktura in download) {
                                if (checkVersions) {
                                    // An invoice with no JPK_FA version counts as obsolete.
                                    // Otherwise, with a minimal version given, it counts as
                                    // obsolete only when the minimum is higher. For example, an
                                    // invoice at version 2 against a minimum of 3 is obsolete,
                                    // while 3 against 3 is not.
                                    faktura.IsObsolete = string.IsNullOrEmpty(faktura.FaWersjaJpkFa);
                                    if (!faktura.IsObsolete && !string.IsNullOrEmpty(this.MinimalnaWersjaDokumentu)) {
                                        BraneTor.JPK.Shared.Entities.VersionComparerInfo comparerInfo = BraneTor.JPK.Shared.Helpers.DocumentVersionInfoHelper.CompareVersions(faktura.FaWersjaJpkFa, this.MinimalnaWersjaDokumentu);
                                        // A failed comparison clears the list, shows the error and
                                        // stops the loop, so no further invoices are added.
                                        // Because the collection is now empty, the regrouping
                                        // below is skipped.
                                        if (!comparerInfo.Status.Success) {
                                            System.Windows.Input.Mouse.OverrideCursor = null;
                                            this.FakturyKolekcja.Clear();
                                            WPFMessages.Error.Show(comparerInfo.Status.Message, comparerInfo.Status.Details, this);
                                            break;
                                        }
                                        faktura.IsObsolete = comparerInfo.VersionCompareResult == BraneTor.JPK.Shared.Enums.VersionCompareResult.SECOND_IS_HIGHER;
                                    }
                                }
                                this.FakturyKolekcja.Add(new BazaKontrahentowProject.Proxy.FakturaProxy(faktura));
                            }
                            if (checkVersions && System.Linq.Enumerable.Any(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => x.IsObsolete)) {
                                // Groups rows by invoice number, issue date and seller VAT number,
                                // and puts obsolete rows first within each group. Groups are then
                                // ordered by the first row's date and Id, both descending, and
                                // flattened. For example, records Id 7 (obsolete) and Id 9
                                // (current) of the same invoice end up next to each other, with 7
                                // first.
                                System.Collections.Generic.List<BazaKontrahentowProject.Proxy.FakturaProxy> sorted = System.Linq.Enumerable.ToList(System.Linq.Enumerable.SelectMany(System.Linq.Enumerable.ThenByDescending(System.Linq.Enumerable.OrderByDescending(System.Linq.Enumerable.Select(System.Linq.Enumerable.GroupBy(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => new { x.NrFaktury, x.DataWystawienia, x.NrVATUEPodatnika }), group => System.Linq.Enumerable.OrderByDescending(group, (BazaKontrahentowProject.Proxy.FakturaProxy item) => item.IsObsolete)), (System.Linq.IOrderedEnumerable<BazaKontrahentowProject.Proxy.FakturaProxy> z) => System.Linq.Enumerable.First(z).DataWystawienia), (System.Linq.IOrderedEnumerable<BazaKontrahentowProject.Proxy.FakturaProxy> z) => System.Linq.Enumerable.First(z).Id), (System.Linq.IOrderedEnumerable<BazaKontrahentowProject.Proxy.FakturaProxy> z) => z));
                                this.FakturyKolekcja.Clear();
                                foreach (BazaKontrahentowProject.Proxy.FakturaProxy proxy in sorted) {
                                    this.FakturyKolekcja.Add(proxy);
                                }
                                // Marking runs on the reordered list. If it fails, the whole list
                                // is cleared and the error is shown.
                                StatusOperacji.Status status = this.MarkDocumentsNeedingUpdate();
                                if (!status.Success) {
                                    System.Windows.Input.Mouse.OverrideCursor = null;
                                    this.FakturyKolekcja.Clear();
                                    WPFMessages.Error.Show(status.Message, status.Details, this);
                                }
                            }
                        } else {
                            this.oknoBrakWynikowWyszukiwania.Visibility = System.Windows.Visibility.Visible;
                            this.oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.Faktury.BrakWynikowFiltrowania;
                        }
                    }
                    else {
                        this.FakturyKolekcja.Clear();
                        this.oknoBrakWynikowWyszukiwania.Visibility = System.Windows.Visibility.Visible;
                        this.oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.Faktury.BrakFaktur;
                    }
                    // Regenerates the view so that the grid filter and the row headers set in
                    // DataGridFaktury_LoadingRow are applied again after the refill.
                    this.dataGridFaktury.Items.Refresh();
                }
                finally {
                    // Disposal sits in the finally block, so the session is released even when the
                    // query throws. The outer catch then resets the cursor and reports the error.
                    if (session != null) {
                        session.Dispose();
                    }
                }
            }
            catch (System.Exception ex) {
                System.Windows.Input.Mouse.OverrideCursor = null;
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.GettingDocumentsFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        private void ButtonUsun_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.DeleteSelectedDocuments();
        }
        /// <summary>
        /// Does nothing when no row is selected or when the answer is anything but Yes. On success
        /// it reloads the list from the database.
        /// </summary>
        private void DeleteSelectedDocuments() {
            try {
                bool allDeleted = true;
                System.Collections.IList selectedItems = this.dataGridFaktury.SelectedItems;
                if (selectedItems != null && selectedItems.Count > 0) {
                    WPFMessages.Entities.Response response = WPFMessages.Question.Show(BraneTor.Teksty.Pytania.Faktury.CzyUsunac(selectedItems.Count), this);
                    if (response.ResponseEnum == WPFMessages.Enums.ResponseEnum.Yes) {
                        NHibernate.ISession session = BazaKontrahentowProject.NHibernateSessionManager.Instance.GetSession();
                        try {
                            using (NHibernate.ITransaction transaction = session.BeginTransaction()) {
                                foreach (BazaKontrahentowProject.Proxy.FakturaProxy invoice in selectedItems) {
                                    // An invoice referenced by any JPK_FA statement can't be
                                    // deleted. Each such invoice shows its own message, and the
                                    // loop moves on to the next one.
                                    if (invoice.Faktura.ZestawieniaJPKFA != null && System.Linq.Enumerable.Any(invoice.Faktura.ZestawieniaJPKFA)) {
                                        allDeleted = false;
                                        WPFMessages.Information.Show(BraneTor.Teksty.Informacje.Faktury.CantDeleteDocument, this);
                                        continue;
                                    }
                                    session.Delete(invoice.Faktura);
                                }
                                // Deletion is all or nothing. The commit happens only if no
                                // selected invoice was blocked. Otherwise the transaction is
                                // disposed without a commit, which rolls back the other deletes,
                                // and the grid is not reloaded.
                                if (allDeleted) {
                                    transaction.Commit();
                                }
                            }
                            if (allDeleted) {
                                this.DocumentsFill();
                            }
                        }
                        finally {
                            if (session != null) {
                                session.Dispose();
                            }
                        }
                    }
                }
            }
            catch (NHibernate.StaleObjectStateException ex) {
                // On a concurrency conflict, the identifier is cast to int and the record is
                // looked up again. If it still exists, its data was changed elsewhere and an
                // information message is shown. If not, an error is shown. Either way the list is
                // reloaded so that it matches the database.
                StatusOperacji.Status status = BazaKontrahentowProject.Entities.Helpers.FakturaHelper.CheckIfEntityExist((int) ex.Identifier);
                if (status.Success) {
                    WPFMessages.Information.Show(BazaKontrahentowProject.Teksty.Informacje.Faktura.UsuwanieDanychNiekatualneDane ?? "", this);
                }
                else {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Faktura.ErrorDeleting + Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65646), this);
                }
                this.DocumentsFill();
            }
            catch (System.Exception ex) {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.DeletingDocumentFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
            }
        }
        private void ButtonFilter_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.FilterCollection(false);
        }
        /// <summary>
        /// The constructor and the refresh button pass true; the filter button and Enter in a
        /// filter field pass false. DocumentsFill goes to the helper as the reload action, and
        /// CollectionFilterPredicate as the row predicate.
        /// </summary>
        private void FilterCollection(bool reload) {
            BraneTor.Helpers.JPKHelper.CollectionFilter(reload, this.dataGridFaktury, this.oknoBrakWynikowWyszukiwania, this.FakturaFiltrWybrany, BraneTor.Enums.JPKKind.FA, this, new System.Action(this.DocumentsFill), new System.Predicate<object>(this.CollectionFilterPredicate), this.trybDzialania);
        }
        /// <summary>
        /// Runs once per grid row and rebuilds the list of active predicates on each call. A row is
        /// kept only if every active predicate accepts it, and with no active predicate every row
        /// is kept. On an exception the error is shown and the row stays visible.
        /// </summary>
        private bool CollectionFilterPredicate(object item) {
            try {
                System.Collections.Generic.List<System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>> predicates = new System.Collections.Generic.List<System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>>();
                if (this.FakturaFiltrWybrany.IsIncomeDocumentNeedToBeUpdatedFilterOn) {
                    // Set by CheckObsoleteDocuments on the nested window's filter, so that only
                    // obsolete invoices with no current record are shown.
                    predicates.Add((BazaKontrahentowProject.Proxy.FakturaProxy x) => (x.IsObsolete && x.NeedToBeUpdatedToNewVersion));
                }
                if (this.FakturaFiltrWybrany.NrIdentyfikacyjnyPodatnikaFiltrWlaczony) {
                    predicates.Add(new System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>(this.FilterNrIdentPodatnika));
                }
                if (this.FakturaFiltrWybrany.NrIdentyfikacyjnyNabywcyFiltrWlaczony) {
                    predicates.Add(new System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>(this.FilterNrIdentNabywcy));
                }
                if (this.FakturaFiltrWybrany.RodzajFakturyFiltrWlaczony) {
                    predicates.Add(new System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>(this.FilterRodzajFaktury));
                }
                if (this.FakturaFiltrWybrany.WalutaFiltrWlaczony) {
                    predicates.Add(new System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy>(this.FilterWaluta));
                }
                if (predicates.Count == 0) {
                    return true;
                }
                BazaKontrahentowProject.Proxy.FakturaProxy proxy = item as BazaKontrahentowProject.Proxy.FakturaProxy;
                return System.Linq.Enumerable.All(predicates, (System.Predicate<BazaKontrahentowProject.Proxy.FakturaProxy> x) => x.Invoke(proxy));
            }
            catch (System.Exception ex) {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.SettingFilterFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex), this);
                return true;
            }
        }
        private void SearchDocuments() {
            // Leading and trailing spaces are trimmed before the search text goes to the shared
            // search helper.
            BraneTor.Helpers.JPKHelper.DocumentSearch(this.textBoxSearch.Text.Trim(), this.dataGridFaktury, this.oknoBrakWynikowWyszukiwania, this);
        }
        private void ButtonSearch_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.SearchDocuments();
        }
        private void ComboBoxDateCompareKind_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // IsLoaded is passed on, so the helper knows whether the change happened while the
            // window was still loading.
            BraneTor.Helpers.JPKHelper.DateFilterSet(this.FakturaFiltrWybrany, this.IsLoaded);
        }
        private void CheckBoxDataWystawienia_Checked(object sender, System.Windows.RoutedEventArgs e) {
            // The null test is needed because these events can fire during InitializeComponent,
            // before SetFilter has assigned a filter.
            if (this.FakturaFiltrWybrany != null) {
                this.FakturaFiltrWybrany.DateFilterWasChanged = true;
            }
        }
        private void CheckBoxDataWystawienia_Unchecked(object sender, System.Windows.RoutedEventArgs e) {
            if (this.FakturaFiltrWybrany != null) {
                this.FakturaFiltrWybrany.DateFilterWasChanged = true;
            }
        }
        private void TextBoxSearch_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key==System.Windows.Input.Key.Return) {
                this.SearchDocuments();
            }
        }
        private void FilterField_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key==System.Windows.Input.Key.Return) {
                // Enter in a filter field reapplies the filter to the rows already loaded, without
                // querying the database again.
                this.FilterCollection(false);
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Runs only in list mode. An incomplete date filter is switched off and its dates are
            // cleared before the filter is stored. Exceptions are swallowed, so closing is never
            // blocked.
            if (this.konfiguracjaFaktur!=null) {
                try {
                    if (this.FakturaFiltrWybrany != null && this.FakturaFiltrWybrany.DataFiltrWlaczony) {
                        bool incompleteDates = false;
                        KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra dateFilterKind = this.FakturaFiltrWybrany.DataRodzajFiltra;
                        // POMIEDZY needs both dates, so a start date with no end date is switched
                        // off and cleared. ROWNA_SIE needs only the start date. Other kinds are
                        // stored as they are.
                        if (dateFilterKind == KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.POMIEDZY) {
                            incompleteDates = !this.FakturaFiltrWybrany.DateStart.HasValue || !this.FakturaFiltrWybrany.DateEnd.HasValue;
                        }
                        else {
                            if (dateFilterKind == KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.ROWNA_SIE) {
                                incompleteDates = !this.FakturaFiltrWybrany.DateStart.HasValue;
                            }
                        }
                        if (incompleteDates) {
                            this.FakturaFiltrWybrany.DataFiltrWlaczony = false;
                            this.FakturaFiltrWybrany.DateStart = null;
                            this.FakturaFiltrWybrany.DateEnd = null;
                        }
                    }
                    // Stored even when the date filter was never touched, so every other filter
                    // setting is kept as well.
                    this.konfiguracjaFaktur.FakturaFiltr = this.FakturaFiltrWybrany;
                }
                catch {
                }
            }
        }
        private void BtnGenerujJPKFA_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Setting DialogResult requires the window to have been opened with ShowDialog. The
            // true result tells the caller to go on generating.
            this.DialogResult = true;
            this.Close();
        }
        private void DataGridFaktury_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e) {
            // The zero-based row index becomes a one-based header, so row 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        private void ButtonImportFaktury_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ImportDocuments(false);
        }
        private void ButtonImportWieluFaktur_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ImportDocuments(true);
        }
        /// <summary>
        /// multiple is passed on to JPKHelper.OpenFileDialog. A failed status or an empty selection
        /// returns without doing anything.
        /// </summary>
        private void ImportDocuments(bool multiple) {
            System.Collections.Generic.List<string> files;
            StatusOperacji.Status status = BraneTor.Helpers.JPKHelper.OpenFileDialog(multiple, out files);
            if (status.Success) {
                if (files != null && System.Linq.Enumerable.Any(files)) {
                    this.ImportFiles(files);
                }
                return;
            }
        }
        private void ImportFiles(System.Collections.Generic.List<string> files) {
            if (files != null && System.Linq.Enumerable.Any(files)) {
                // The import window is modal and owned by this window. The list is reloaded
                // afterwards whatever the outcome of the import.
                BraneTor.JPK.Shared.Windows.OknoImportowanieDokumentow importWindow = new BraneTor.JPK.Shared.Windows.OknoImportowanieDokumentow(files, this, BraneTor.Enums.JPKKind.FA, this.applicationInfo) {
                    Owner = this
                };
                importWindow.ShowDialog();
                this.DocumentsFill();
            }
            else {
                WPFMessages.Information.Show(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(63778), this);
            }
            // Resets any override cursor that may still be set when the import returns.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        private void OpenJPKFACommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // This window closes first, so the JPK_FA statements window is owned by the main
            // application window instead.
            this.Close();
            BraneTor.JPK.JPKFAZarzadzanie.Windows.OknoZestawienieJPKFA zestawienieWindow = new BraneTor.JPK.JPKFAZarzadzanie.Windows.OknoZestawienieJPKFA(this.oknoGlowneAplikacja, this.applicationInfo);
            zestawienieWindow.Owner = this.oknoGlowneAplikacja;
            zestawienieWindow.ShowDialog();
        }
        private void CommandAlways_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        private void DeleteCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            // Delete is enabled only while at least one row is selected.
            e.CanExecute = this.dataGridFaktury != null && this.dataGridFaktury.SelectedItems != null && this.dataGridFaktury.SelectedItems.Count > 0;
        }
        private void ImportFileCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.ImportDocuments(false);
        }
        private void ImportDirectoryCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.ImportDocuments(true);
        }
        private void DeleteCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.DeleteSelectedDocuments();
        }
        private void DatePickerStart_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            this.ValidateDate(sender);
        }
        private void DatePickerEnd_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            this.ValidateDate(sender);
        }
        private void ValidateDate(object sender) {
            // Date changes raised before the window has loaded, such as from the bound saved
            // dates, are not validated. A failure shows only an information message, and the date
            // stays as picked.
            if (this.IsLoaded) {
                StatusOperacji.Status status = BraneTor.Helpers.JPKHelper.DateValidate(sender, this.FakturaFiltrWybrany);
                if (!status.Success) {
                    WPFMessages.Information.Show(status.Message, this);
                    return;
                }
            }
        }
        private void ButtonRefresh_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.FilterCollection(true);
        }
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Escape closes the window without setting DialogResult to true.
            if (e.Key==System.Windows.Input.Key.Escape) {
                this.Close();
                return;
            }
        }
        private void GenerateCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            // Generating is enabled only in the two generating modes, and only while the list
            // holds at least one invoice.
            e.CanExecute = ((this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.GENERUJ || this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH) && (this.FakturyKolekcja != null && System.Linq.Enumerable.Any(this.FakturyKolekcja)));
        }
        private void GenerateCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // In GENERUJ mode the obsolete-invoice check must be confirmed first. In the nested
            // INFORMUJ_O_NIAKTUALNYCH_FAKTURACH window, running the command closes it with true,
            // and that is the value the parent's CheckObsoleteDocuments reads.
            var confirmed = true;
            if (this.trybDzialania == BraneTor.Enums.TrybDzialaniaJPK.GENERUJ) {
                confirmed = this.CheckObsoleteDocuments();
            }
            if (confirmed) {
                this.DialogResult = true;
                this.Close();
            }
        }
        /// <summary>
        /// Returns true straight away when no row needs updating. Otherwise it opens a nested
        /// window listing only the invoices that do, and returns that window's DialogResult, so the
        /// parent window stays open unless the user generates from the nested one.
        /// </summary>
        private bool CheckObsoleteDocuments() {
            var confirmed = true;
            if (this.FakturyKolekcja == null || !System.Linq.Enumerable.Any(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => x.NeedToBeUpdatedToNewVersion)) {
                return confirmed;
            }
            // The nested window gets a clone of this filter with the need-update flag switched on.
            // Setting the flag here filters the nested window down to those invoices.
            KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr filter = (KonfiguracjaUzytkownikaProjekt.Entities.FakturaFiltr) this.FakturaFiltrWybrany.Clone();
            filter.IsIncomeDocumentNeedToBeUpdatedFilterOn = true;
            OknoZestawienieFaktur obsoleteWindow = new OknoZestawienieFaktur(BraneTor.Enums.TrybDzialaniaJPK.INFORMUJ_O_NIAKTUALNYCH_FAKTURACH, this.oknoGlowneAplikacja, filter, this.MinimalnaWersjaDokumentu, this.applicationInfo);
            obsoleteWindow.Owner = this;
            obsoleteWindow.ShowDialog();
            bool? dialogResult = obsoleteWindow.DialogResult;
            confirmed = dialogResult.Value;
            return confirmed;
        }
        /// <summary>
        /// An obsolete row needs updating only when no current row shares its issue date, invoice
        /// number and seller VAT number. For example, obsolete Id 7 next to current Id 9 of the
        /// same invoice is not marked, while an obsolete invoice with no current record is. Any
        /// exception is returned as a failed status.
        /// </summary>
        private StatusOperacji.Status MarkDocumentsNeedingUpdate() {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try {
                if (this.FakturyKolekcja != null) {
                    if (System.Linq.Enumerable.Any(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => x.IsObsolete)) {
                        System.Collections.Generic.IEnumerable<BazaKontrahentowProject.Proxy.FakturaProxy> obsolete = System.Linq.Enumerable.Where(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => x.IsObsolete);
                        System.Collections.Generic.IEnumerable<BazaKontrahentowProject.Proxy.FakturaProxy> current = System.Linq.Enumerable.Where(this.FakturyKolekcja, (BazaKontrahentowProject.Proxy.FakturaProxy x) => !x.IsObsolete);
                        foreach (BazaKontrahentowProject.Proxy.FakturaProxy faktura in obsolete) {
                            // current is a lazy query, so it is evaluated again for each obsolete
                            // row. It reads the collection but never changes it.
                            faktura.NeedToBeUpdatedToNewVersion = !System.Linq.Enumerable.Any(current, (BazaKontrahentowProject.Proxy.FakturaProxy x) => x.DataWystawienia == faktura.DataWystawienia && x.NrFaktury == faktura.NrFaktury && x.NrVATUEPodatnika == faktura.NrVATUEPodatnika);
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                status.Success = false;
                status.Message = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(65790);
                status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
            }
            return status;
        }
        private bool FilterNrIdentNabywcy(BazaKontrahentowProject.Proxy.FakturaProxy faktura) {
            // Compares the trimmed filter value exactly with the row's value. For example, "
            // 1234567890 " matches "1234567890". A null filter value matches only rows whose
            // number is null.
            return faktura.NrVATUENabywcy==this.FakturaFiltrWybrany.NrIdentyfikacyjnyNabywcy?.Trim();
        }
        private bool FilterNrIdentPodatnika(BazaKontrahentowProject.Proxy.FakturaProxy faktura) {
            return faktura.NrVATUEPodatnika==this.FakturaFiltrWybrany.NrIdentyfikacyjnyPodatnika?.Trim();
        }
        private bool FilterRodzajFaktury(BazaKontrahentowProject.Proxy.FakturaProxy faktura) {
            // Compares against the enum member's name, so the stored invoice kind must be spelled
            // exactly as that name. FilterWaluta below works the same way for the currency.
            return faktura.RodzajFaktury==this.FakturaFiltrWybrany.RodzajFaktury.ToString();
        }
        private bool FilterWaluta(BazaKontrahentowProject.Proxy.FakturaProxy faktura) {
            return faktura.FaWaluta==this.FakturaFiltrWybrany.Waluta.ToString();
        }
    }
}

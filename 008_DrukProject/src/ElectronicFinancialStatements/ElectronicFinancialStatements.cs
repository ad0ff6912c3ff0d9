using System.Xml.Serialization;
using System.ComponentModel;
using DrukProject.ElectronicFinancialStatements.FileMetric;
using System.Collections.ObjectModel;
using DrukProject.ElectronicFinancialStatements.Formulas;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.Enums;
using System.Collections.Specialized;




namespace DrukProject.ElectronicFinancialStatements
{
    /// <summary>
    /// Every setter raises PropertyChanged only when the value actually differs, except Formulas
    /// and FileMetricInfo, which raise it on every assignment, even with the same instance.
    /// </summary>
    public class ElectronicFinancialStatements : INotifyPropertyChanged
    {
        //--------------------------------------------------------------------------------------------------
        //  Zdarzenia
        //--------------------------------------------------------------------------------------------------
        #region PropertyChanged

        /// <summary>
        /// Zdarzenie zgłaszane w przypadku zmiany wartości dowolnej Property tej klasy.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //PropertyChanged




        //--------------------------------------------------------------------------------------------------
        //  Pola prywatne
        //--------------------------------------------------------------------------------------------------
        #region bool allowToImportDataFromBilansNordazo2017

        /// <summary>
        /// Wartość Property <see cref="AllowToImportDataFromBilansNordazo2017"/>.
        /// </summary>
        bool allowToImportDataFromBilansNordazo2017;

        #endregion bool allowToImportDataFromBilansNordazo2017


        #region bool allowToImportDataFromNordazoFormat

        /// <summary>
        /// Wartość Property <see cref="AllowToImportDataFromNordazoFormat"/>.
        /// </summary>
        bool allowToImportDataFromNordazoFormat;

        #endregion bool allowToImportDataFromNordazoFormat


        #region bool isFinancialStatementForSamorzadowyZakładBudżetowy

        /// <summary>
        /// Wartość Property <see cref="IsFinancialStatementForSamorzadowyZakladBudzetowy"/>.
        /// </summary>
        bool isFinancialStatementForSamorzadowyZakładBudżetowy;

        #endregion bool isFinancialStatementForSamorzadowyZakładBudżetowy


        #region bool disableSendingFinancialStatementToKAS

        /// <summary>
        /// Wartość Property <see cref="DisableSendingFinancialStatementToKAS"/>.
        /// </summary>
        bool disableSendingFinancialStatementToKAS;

        #endregion bool disableSendingFinancialStatementToKAS


        #region bool disableGeneratingFinancialStatementForKRS

        /// <summary>
        /// Wartość Property <see cref="DisableGeneratingFinancialStatementForKRS"/>.
        /// </summary>
        bool disableGeneratingFinancialStatementForKRS;

        #endregion //bool disableGeneratingFinancialStatementForKRS


        #region ObservableCollection<Formula> formulas

        /// <summary>
        /// Wartość Property <see cref="Formulas" />.
        /// </summary>
        ObservableCollection<Formula> formulas;

        #endregion ObservableCollection<Formula> formulas


        #region string getCalculationUnitFormula

        /// <summary>
        /// Wartość Property <see cref="GetCalculationUnitFormula"/>.
        /// </summary>
        string getCalculationUnitFormula;

        #endregion string getCalculationUnitFormula


        #region FileMetricInfo fileMetricInfo

        /// <summary>
        /// Wartość Fiel <see cref="FileMetricInfo"/>.
        /// </summary>
        FileMetricInfo fileMetricInfo;

        #endregion FileMetricInfo fileMetricInfo


        #region bool generatePdfFileWhilePassingToEdocuments

        /// <summary>
        /// <inheritdoc cref="GeneratePdfFileWhilePassingToEdocuments"
        /// select="summary" />
        /// </summary>
        bool generatePdfFileWhilePassingToEdocuments;

        #endregion bool generatePdfFileWhilePassingToEdocuments




        //--------------------------------------------------------------------------------------------------
        //  Property
        //--------------------------------------------------------------------------------------------------
        #region bool AllowToImportDataFromBilansNordazo2017

        /// <summary>
        /// Wskazuje, czy dozwolony jest import do formularza danych z modułu Bilans 
        /// wersja 20xx, gdzie xx >= 17.
        /// </summary>
        public bool AllowToImportDataFromBilansNordazo2017
        {
            get
            {
                return allowToImportDataFromBilansNordazo2017;
            }
            set
            {
                if (allowToImportDataFromBilansNordazo2017 != value)
                {
                    allowToImportDataFromBilansNordazo2017 = value;
                    OnPropertyChanged(this, "AllowToImportDataFromBilansNordazo2017");
                }
            }
        }




        #endregion AllowToImportDataFromBilansNordazo2017


        #region bool AllowToImportDataFromNordazoFormat

        /// <summary>
        /// Wskazuje, czy dozwolony jest import do formularza ustawień o w formacie NordazoFormat.
        /// </summary>
        public bool AllowToImportDataFromNordazoFormat
        {
            get
            {
                return allowToImportDataFromNordazoFormat;
            }
            set
            {
                if (allowToImportDataFromNordazoFormat == value)
                {
                    return;
                }

                allowToImportDataFromNordazoFormat = value;
                OnPropertyChanged(this, "AllowToImportDataFromNordazoFormat");
            }
        }




        #endregion


        #region bool IsFinancialStatementForSamorządowyZakładBudżetowy

        /// <summary>
        /// Wskazuje, czy sprawozdanie finansowe przeznaczone jest dla samorządowego
        /// zakładu budżetowego. Wartość będzie miała wpływ na to, czy edytorowi
        /// udostępnione zostaną pola "Przychody", "Koszty", "Rozliczenie z podatku..", 
        /// w bilansie".
        /// </summary>
        public bool IsFinancialStatementForSamorzadowyZakladBudzetowy
        {
            get
            {
                return isFinancialStatementForSamorzadowyZakładBudżetowy;
            }
            set
            {
                if (isFinancialStatementForSamorzadowyZakładBudżetowy == value)
                {
                    return;
                }

                isFinancialStatementForSamorzadowyZakładBudżetowy = value;
                OnPropertyChanged(this, "IsFinancialStatementForSamorzadowyZakladBudzetowy");
            }
        }




        #endregion //IsFinancialStatementForSamorzadowyZakładBudżetowy


        #region bool DisableSendingFinancialStatementToKAS

        /// <summary>
        /// Wskazuje, czy wyłączona została możliwość wysyłania sprawozdania finansowego
        /// do systemu KAS.
        /// </summary>
        public bool DisableSendingFinancialStatementToKAS
        {
            get
            {
                return disableSendingFinancialStatementToKAS;
            }
            set
            {
                if (disableSendingFinancialStatementToKAS == value)
                {
                    return;
                }

                disableSendingFinancialStatementToKAS = value;
                OnPropertyChanged(this, "DisableSendingFinancialStatementToKAS");
            }
        }




        #endregion //DisableSendingFinancialStatementToKAS


        #region bool DisableGeneratingFinancialStatementForKRS

        /// <summary>
        /// Wskazuje, czy wyłączona została możliwość generowania sprawozdania finansowego
        /// dla rejestru KRS-u  (Krajowego Rejestru Sądowego).
        /// </summary>
        public bool DisableGeneratingFinancialStatementForKRS
        {
            get
            {
                return disableGeneratingFinancialStatementForKRS;
            }
            set
            {
                if (disableGeneratingFinancialStatementForKRS == value)
                {
                    return;
                }

                disableGeneratingFinancialStatementForKRS = value;
                OnPropertyChanged(this, "DisableGeneratingFinancialStatementForKRS");
            }
        }




        #endregion //DisableGeneratingFinancialStatementForKRS


        #region ObservableCollection<Formula> Formulas

        /// <summary>
        /// Kolekcja formuł.
        /// </summary>
        public ObservableCollection<Formula> Formulas
        {
            get
            {
                return formulas;
            }
            set
            {
                // Unhooking from the old collection first stops a replaced collection from still
                // raising Formulas changes on this object.
                if (formulas != null)
                {
                    formulas.CollectionChanged -= formulas_CollectionChanged;
                }

                formulas = value;
                // The event fires before the new collection is hooked, so a handler that adds
                // items to the new collection at this point is not tracked.
                OnPropertyChanged(this, "Formulas");

                if (formulas != null)
                {
                    // Removing before adding keeps exactly one subscription when the same
                    // collection instance is assigned again.
                    formulas.CollectionChanged -= formulas_CollectionChanged;
                    formulas.CollectionChanged += formulas_CollectionChanged;
                }
            }
        }
        /// <summary>
        /// Only formulas added after the collection is assigned get a PropertyChanged subscription;
        /// formulas already in a collection assigned from outside are not watched until they are
        /// re-added.
        /// </summary>
        void formulas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removing before adding makes sure a formula inserted twice, or moved, is subscribed
            // only once, so one edit raises one notification.
            if (e.NewItems != null)
            {
                foreach (Formula formula in e.NewItems)
                {
                    formula.PropertyChanged -= new PropertyChangedEventHandler(formula_PropertyChanged);
                    formula.PropertyChanged += new PropertyChangedEventHandler(formula_PropertyChanged);
                }
            }

            // A Reset (for example Clear) carries no OldItems, so formulas cleared this way keep
            // their subscription and still raise Formulas changes on this object.
            if (e.OldItems != null)
            {
                foreach (Formula formula in e.OldItems)
                {
                    formula.PropertyChanged -= new PropertyChangedEventHandler(formula_PropertyChanged);
                }
            }

            // Any add, remove, move, replace or reset is reported as a change of Formulas itself,
            // so listeners need to watch only one property name.
            OnPropertyChanged(this, "Formulas");
        }




        #endregion //ObservableCollection<Formula> Formulas


        #region string GetCalculationUnitFormula

        /// <summary>
        /// Wzór pobierający wartość pola "NazwaJednostkiDoObliczen" z sprawozdania.
        /// </summary>
        public string GetCalculationUnitFormula
        {
            get
            {
                return getCalculationUnitFormula;
            }
            set
            {
                // string.Compare treats two nulls as equal and null as less than any string, so no
                // event is raised when null is assigned over null.
                if (string.Compare(getCalculationUnitFormula, value) != 0)
                {
                    getCalculationUnitFormula = value;
                    OnPropertyChanged(this, "GetCalculationUnitFormula");
                }
            }
        }




        #endregion //string GetCalculationUnitFormula


        #region FileMetricInfo FileMetricInfo

        /// <summary>
        /// Informacje o jednostce generującej plik oraz programie generującym.
        /// </summary>
        public FileMetricInfo FileMetricInfo
        {
            get
            {
                return fileMetricInfo;
            }
            set
            {
                // No equality check here: assigning the same FileMetricInfo still raises the
                // event, and changes inside FileMetricInfo are not forwarded.
                fileMetricInfo = value;
                OnPropertyChanged(this, "FileMetricInfo");
            }
        }




        #endregion //FileMetricInfo FileMetricInfo


        #region bool GeneratePdfFileWhilePassingToEdocuments

        /// <summary>
        /// Wartość bieżąca właściwości 
        /// <see cref="GeneratePdfFileWhilePassingToEdocuments"/>.
        /// </summary>
        public bool GeneratePdfFileWhilePassingToEdocuments
        {
            get
            {
                return generatePdfFileWhilePassingToEdocuments;
            }
            set
            {
                if (generatePdfFileWhilePassingToEdocuments == value)
                {
                    return;
                }

                generatePdfFileWhilePassingToEdocuments = value;
                OnPropertyChanged(this, "GeneratePdfFileWhilePassingToEdocuments");
            }
        }




        #endregion //bool GeneratePdfFileWhilePassingToEdocuments




        #region public methods 


        /// <summary>
        /// Tworzy nową instancję informacji o sprawozdaniu finansowym.
        /// </summary>
        public ElectronicFinancialStatements()
        {
            // Assigning through the property hooks CollectionChanged on the new, empty collection
            // from the start.
            Formulas = new ObservableCollection<Formula>();
            FileMetricInfo = new FileMetricInfo();

            // This is the only option switched on by default; every other flag starts as false,
            // and a PropertyChanged is raised for it during construction, when no handler can be
            // attached yet.
            AllowToImportDataFromNordazoFormat = true;
        }




        /// <summary>
        /// Pobiera wzór dla wskazanego typu jednostki obliczeniowej.
        /// </summary>
        /// <param name="typeOfCalculationsUnit">
        /// Typ jednostki obliczeniowej, dla której sprawdzimy istnienie wzoru.
        /// </param>
        /// <returns>
        /// Wzór dla podanego typu jednostki obliczeniowej.
        /// </returns>
        public Formula GetFormula(TypeOfCalculationsUnit typeOfCalculationsUnit)
        {
            // A local copy keeps the null check and the search on the same collection even if
            // Formulas is reassigned in between.
            ObservableCollection<Formula> recordToCheck = Formulas;

            if (recordToCheck == null)
            {
                // Null appears only when Formulas has been set to null from outside; the
                // constructor always supplies a collection.
                return null;
            }

            // When several formulas share a unit type, the first in collection order wins; when
            // none matches, the result is null.
            return recordToCheck.FirstOrDefault(x => x.TypeOfCalculationsUnit == typeOfCalculationsUnit);
        }

        #endregion



        #region private methods

        /// <summary>
        /// Obsługa zdarzenia występującego w momencie zmiany we wzorze.
        /// </summary>
        /// <param name="sender">
        /// Obiekt będący nadawcą zdarzenia.
        /// </param>
        /// <param name="e">
        /// Zmienne zdarzenia.
        /// </param>
        void formula_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The formula's own property name is raised with the formula as sender, so listeners
            // on this object must check the sender to tell it apart from names of this class.
            OnPropertyChanged(sender, e.PropertyName);
            // A second notification is raised so that bindings to Formulas refresh after a change
            // inside any formula.
            OnPropertyChanged(this, "Formulas");
        }




        /// <summary>
        /// Wywołuje zdarzenie dla wskazanej właściwości.
        /// </summary>
        /// <param name="sender">
        /// Nadawca zdarzenia
        /// </param>
        /// <param name="propertyName">
        /// Nazwa zmodyfikowanej właściwości.
        /// </param>
        void OnPropertyChanged(object sender, string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                // The sender is passed through rather than always this, so forwarded formula
                // changes keep the formula as their source.
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //private methods
    }
}

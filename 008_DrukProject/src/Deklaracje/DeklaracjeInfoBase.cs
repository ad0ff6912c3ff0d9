/*
 * Holds the description of one declaration form, meant to be saved as XML and bound to a UI.
 * Subclasses supply the form-specific parts: namespace, class file name, online service and the
 * paths of files inside an extracted form folder. The base class stores the shared editable data
 * and raises PropertyChanged from each setter whose value really changes. Members marked XmlIgnore
 * are left out of the saved XML, so on reload they come from the subclass rather than from the
 * file.
 */
using DrukProject.Entities.Deklaracje;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrukProject.Deklaracje
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views refresh when a setter raises the event
    /// through NotifyPropertyChanged.
    /// </summary>
    public abstract class DeklaracjeInfoBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Abstract, get-only and ignored by XML serialization, so each subclass decides this per
        /// form type and the value is never read back from a saved file.
        /// </summary>
        [XmlIgnore]
        public abstract bool EditParentFormParameters { get; }

        /// <summary>
        /// Informacja czy istnieje opcja edycji opisu deklaracji. Cześć deklaracji nie 
        /// posiada opisu (np. GIR-1, IFT-1R)
        /// </summary>
        [XmlIgnore]
        public abstract bool EditDescription { get; }

        [XmlIgnore]
        public abstract string NamespaceName { get; }

        [XmlIgnore]
        public abstract string NazwaPlikuKlasy { get; }

        [XmlIgnore]
        public abstract string OnlineServiceName { get; }

        [XmlIgnore]
        public abstract string OnlineServiceAddress { get; }

        /// <summary>
        /// All six path methods take the directory a form was extracted into and return a path
        /// built by the subclass. The base class only declares them and does not check that the
        /// returned files exist.
        /// </summary>
        public abstract string GetPathToDirectoryWithFiles(string pathToExtractedForm);

        public abstract string GetPathToAssembly(string pathToExtractedForm);

        public abstract string GetPathToXdsFile(string pathToExtractedForm);

        public abstract string GetPathToCsFile(string pathToExtractedForm);

        public abstract string GetPathToStrongNameKeyFile(string pathToExtractedForm);

        public abstract string GetPathToXmlFile(string pathToExtractedForm);

        /// <summary>
        /// Raised only by NotifyPropertyChanged, with the name of the changed property.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A nullable value compared with the lifted != operator, so null to null raises nothing
        /// and null to a Guid raises the event once.
        /// </summary>
        public Guid? ParentFormGuid
        {
            get
            {
                return parentFormGuid;
            }
            set
            {
                // Skipping equal values keeps repeated assignments, such as a binding writing back
                // the same value, from firing the event again.
                if (parentFormGuid != value)
                {
                    parentFormGuid = value;
                    NotifyPropertyChanged("ParentFormGuid");
                }
            }
        }

        public int ParentFormOnlineVersionId
        {
            get
            {
                return parentFormOnlineVersionId;
            }
            set
            {
                if (parentFormOnlineVersionId != value)
                {
                    parentFormOnlineVersionId = value;
                    NotifyPropertyChanged("ParentFormOnlineVersionId");
                }
            }
        }

        /// <summary>
        /// Opis (nazwa) deklaracji
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Formuła deklaracji.
        /// </summary>
        public string Formula
        {
            get
            {
                return formula;
            }
            set
            {
                string newValue = value;
                // string.Compare is case-sensitive and treats two nulls as equal, with null less
                // than any string. Null to null raises nothing, but null to "" counts as a change
                // and raises the event.
                if (string.Compare(formula, newValue) != 0)
                {
                    formula = newValue;
                    NotifyPropertyChanged("Formula");
                }
            }
        }

        public string FormulaDeklaracjaToNordazo
        {
            get
            {
                return formulaDeklaracjaToNordazo;
            }
            set
            {
                string newValue = value;
                if (string.Compare(formulaDeklaracjaToNordazo, newValue) != 0)
                {
                    formulaDeklaracjaToNordazo = newValue;
                    NotifyPropertyChanged("FormulaDeklaracjaToNordazo");
                }
            }
        }

        public string Adres
        {
            get
            {
                return adres;
            }
            set
            {
                string newValue = value;
                if (string.Compare(adres, newValue) != 0)
                {
                    adres = newValue;
                    NotifyPropertyChanged("Adres");
                }
            }
        }

        /// <summary>
        /// Data utworzenia deklaracji
        /// </summary>
        public string DataUtworzenia
        {
            get
            {
                return dataUtworzenia;
            }
            set
            {
                string newValue = value;
                if (string.Compare(dataUtworzenia, newValue) != 0)
                {
                    dataUtworzenia = newValue;
                    NotifyPropertyChanged("DataUtworzenia");
                }
            }
        }

        /// <summary>
        /// This setter and the one for NazwaKlasyDeklaracji store the value without calling
        /// NotifyPropertyChanged. Changes to the list object itself raise no event either, because
        /// it is a plain List.
        /// </summary>
        public List<PolaDeklaracji> ZapisanePolaDeklaracji
        {
            get
            {
                return zapisanePolaDeklaracji;
            }
            set
            {
                zapisanePolaDeklaracji = value;
            }
        }

        /// <summary>
        /// This flag and the two after it are ignored by XML serialization and have protected
        /// setters. Only subclasses can set them, and they keep their defaults (false) unless a
        /// subclass changes them.
        /// </summary>
        [XmlIgnore]
        public bool ShowWindowToConnectFieldsWithForm
        {
            get
            {
                return showWindowToConnectFieldsWithForm;
            }
            // Being protected, this setter cannot be reached by outside code such as a binding, so
            // the value comes only from the subclass.
            protected set
            {
                showWindowToConnectFieldsWithForm = value;
            }
        }

        [XmlIgnore]
        public bool GenerateFullNamespaceWhenInitializingObjects
        {
            get
            {
                return generateFullNamespaceWhenInitializingObjects;
            }
            protected set
            {
                generateFullNamespaceWhenInitializingObjects = value;
            }
        }

        [XmlIgnore]
        public bool RemoveSourceCsFileAfterCreatingAssembly
        {
            get
            {
                return removeSourceCsFileAfterCreatingAssembly;
            }
            protected set
            {
                removeSourceCsFileAfterCreatingAssembly = value;
            }
        }

        public string StrongNameKey
        {
            get
            {
                return strongNameKey;
            }
            set
            {
                // Uses the same null-aware string.Compare test as the other string setters: the
                // event is raised only for an actual difference.
                if (string.Compare(strongNameKey, value) != 0)
                {
                    strongNameKey = value;
                    NotifyPropertyChanged("StrongNameKey");
                }
            }
        }

        /// <summary>
        /// Not ignored, so it is saved to and restored from XML like the other public read-write
        /// properties.
        /// </summary>
        public string NazwaKlasyDeklaracji
        {
            get
            {
                return nazwaKlasyDeklaracji;
            }
            set
            {
                nazwaKlasyDeklaracji = value;
            }
        }

        public string NazwaSchemy
        {
            get
            {
                return nazwaSchemy;
            }
            set
            {
                string newValue = value;
                if (string.Compare(nazwaSchemy, newValue) != 0)
                {
                    nazwaSchemy = newValue;
                    NotifyPropertyChanged("NazwaSchemy");
                }
            }
        }

        /// <summary>
        /// The setters call this with their own property name as a literal string. Renaming a
        /// property without updating that string makes listeners receive the wrong name.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first keeps the invoke from hitting null if the last
            // handler unsubscribes between the null check and the call.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Opis deklaracji
        /// </summary>
        private string description;
        private Guid? parentFormGuid;
        private int parentFormOnlineVersionId;
        private string formula;
        private string formulaDeklaracjaToNordazo;
        private string adres;
        private string dataUtworzenia;
        private List<PolaDeklaracji> zapisanePolaDeklaracji;

        private bool showWindowToConnectFieldsWithForm;
        /// <summary>
        /// The explicit false matches the default for bool. showWindowToConnectFieldsWithForm has
        /// no initializer and also starts as false.
        /// </summary>
        private bool generateFullNamespaceWhenInitializingObjects = false;
        private bool removeSourceCsFileAfterCreatingAssembly = false;

        private string strongNameKey;
        private string nazwaKlasyDeklaracji;
        private string nazwaSchemy;
    }
}

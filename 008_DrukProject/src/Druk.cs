/*
 * Holds the state of a form document, its flags, settings and backing fields, and turns changes
 * into PropertyChanged notifications through OnPropertyChanged. Two observable collections,
 * MinimalneWersjeAplikacji and GrupyDaneKontrahenta, subscribe to their own CollectionChanged when
 * assigned. Their handlers hook each added item's PropertyChanged and unhook removed items. A
 * change to the collection or to any hooked item notifies listeners that the collection property
 * changed. An item's own property change is then forwarded with the item as sender. The boolean
 * property setters skip the notification when the value is unchanged, so assigning the same value
 * raises nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using WzoryDrukowUstawienia;
using DrukProject.Import.Interfaces;
using DrukProject.Import.Subjects;
using DrukProject.Kontrolki;
using DrukProject.Interfejsy;
using System.Globalization;
using DrukProject.Deklaracje;
using ClassExtensionProject;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Import;

namespace DrukProject
{
    [Serializable]
    [XmlInclude(typeof(DrukNarzedziowy))]
    public partial class Druk : System.MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        /// <summary>
        /// The Uid of the control last left by the user in the opened form.
        /// </summary>
        [XmlIgnore]
        public string OstatniaEdytowanaKontrolkaIndex { get; set; }

        /// <summary>
        /// Plain pass-through backing field with no notification, so views bound to
        /// FormFilesDirectory are not told when it changes.
        /// </summary>
        private string _FormFilesDirectory;
        /// <summary>
        /// XmlIgnore keeps the directory out of the serialized document, so it must be set again
        /// after deserialization.
        /// </summary>
        [XmlIgnore]
        public string FormFilesDirectory
        {
            get
            {
                return this._FormFilesDirectory;
            }
            set
            {
                this._FormFilesDirectory = value;
            }
        }

        /// <summary>
        /// Zdarzenie pojawiające się w przypadku zmiany wartości właściwości instancji
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<MinimalnaWersjaAplikacji> _MinimalneWersjeAplikacji;
        public ObservableCollection<MinimalnaWersjaAplikacji> MinimalneWersjeAplikacji
        {
            get
            {
                return this._MinimalneWersjeAplikacji;
            }
            set
            {
                // The value must not be null, because the next line dereferences it to attach the
                // handler.
                this._MinimalneWersjeAplikacji = value;
                // Removing the handler before adding it keeps it attached once, even when the same
                // collection instance is assigned again; otherwise each change would notify twice.
                this._MinimalneWersjeAplikacji.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.MinimalneWersjeAplikacji_CollectionChanged);
                this._MinimalneWersjeAplikacji.CollectionChanged += new NotifyCollectionChangedEventHandler(this.MinimalneWersjeAplikacji_CollectionChanged);
            }
        }


        private void MinimalneWersjeAplikacji_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are checked separately because a Replace change fills both,
            // while Add fills only NewItems and Remove fills only OldItems.
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    MinimalnaWersjaAplikacji minimalnaWersjaAplikacji = (MinimalnaWersjaAplikacji)item;
                    // The same remove-then-add pattern as the setter stops an item from receiving
                    // duplicate subscriptions if it is added more than once.
                    minimalnaWersjaAplikacji.PropertyChanged -= new PropertyChangedEventHandler(this.MinimalnaWersjaAplikacji_PropertyChanged);
                    minimalnaWersjaAplikacji.PropertyChanged += new PropertyChangedEventHandler(this.MinimalnaWersjaAplikacji_PropertyChanged);
                }
            }
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    MinimalnaWersjaAplikacji minimalnaWersjaAplikacji = (MinimalnaWersjaAplikacji)item;
                    // Unhooking removed items stops changes in an item that is no longer in the
                    // list from being reported as changes to this document.
                    minimalnaWersjaAplikacji.PropertyChanged -= new PropertyChangedEventHandler(this.MinimalnaWersjaAplikacji_PropertyChanged);
                }
            }
            // Raised after the hooks are updated, so a listener that reacts by reading items
            // already sees consistent subscriptions.
            this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinimalneWersjeAplikacji));
        }

        /// <summary>
        /// Two notifications are raised in order: first the collection property with this document
        /// as sender, then the item's own property name with the item as sender. Editing one field
        /// of an item therefore signals both the document-level and the item-level change.
        /// </summary>
        private void MinimalnaWersjaAplikacji_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.MinimalneWersjeAplikacji));
            this.OnPropertyChanged(sender, e.PropertyName);
        }

        private ObservableCollection<GrupaDaneKontrahenta> _GrupyDaneKontrahenta;

        public ObservableCollection<GrupaDaneKontrahenta> GrupyDaneKontrahenta
        {
            get { return this._GrupyDaneKontrahenta; }
            set
            {
                // As with MinimalneWersjeAplikacji, null is not accepted here because the handler
                // is attached immediately.
                this._GrupyDaneKontrahenta = value;
                this._GrupyDaneKontrahenta.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.GrupyDaneKontrahenta_CollectionChanged);
                this._GrupyDaneKontrahenta.CollectionChanged += new NotifyCollectionChangedEventHandler(this.GrupyDaneKontrahenta_CollectionChanged);
            }
        }

        private void GrupyDaneKontrahenta_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Unlike the other collection handler, the loops cast directly in the foreach, which
            // throws InvalidCastException for any item that is not a GrupaDaneKontrahenta.
            if (e.NewItems != null)
                foreach (GrupaDaneKontrahenta grupa in e.NewItems)
                {
                    grupa.PropertyChanged -= this.OnGrupaDaneKontrahentaPropertyChanged;
                    grupa.PropertyChanged += this.OnGrupaDaneKontrahentaPropertyChanged;
                }
            if (e.OldItems != null)
                foreach (GrupaDaneKontrahenta grupa in e.OldItems)
                    grupa.PropertyChanged -= this.OnGrupaDaneKontrahentaPropertyChanged;
            this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GrupyDaneKontrahenta));
        }

        /// <summary>
        /// Mirrors MinimalnaWersjaAplikacji_PropertyChanged: the document-level notification comes
        /// first, then the item's property is forwarded unchanged.
        /// </summary>
        private void OnGrupaDaneKontrahentaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GrupyDaneKontrahenta));
            this.OnPropertyChanged(sender, e.PropertyName);
        }

        /// <summary>
        /// Kontrolki cache po Id
        /// </summary>
        protected Dictionary<string, Kontrolka> KontrolkiCacheById
        {
            get;
            set;
        }

        /// <summary>
        /// Kontrolki indeksowane po Guid
        /// </summary>
        protected Dictionary<string, Kontrolka> KontrolkiCacheByGuid
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is private, so the regional settings can be changed only from inside this
        /// class, and XmlIgnore keeps them out of the serialized form.
        /// </summary>
        private CultureInfo _UstawieniaRegionalne;
        [XmlIgnore]
        public CultureInfo UstawieniaRegionalne
        {
            get { return this._UstawieniaRegionalne; }
            private set { this._UstawieniaRegionalne = value; }
        }

        private bool _BylZapisywany;
        public bool BylZapisywany
        {
            get { return this._BylZapisywany; }
            set
            {
                // Early return avoids a PropertyChanged for a no-op assignment; setting true twice
                // raises the event once.
                if (this._BylZapisywany == value)
                    return;
                this._BylZapisywany = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.BylZapisywany));
            }
        }

        /// <summary>
        /// True - jeżeli w wydruku nie będzie wyświetlanie Logo Nordazo
        /// </summary>
        private bool _NieDrukujStopkiNordazo;
        public bool NieDrukujStopkiNordazo
        {
            get { return this._NieDrukujStopkiNordazo; }
            set
            {
                // Same change check as BylZapisywany: only a real flip from false to true or back
                // raises PropertyChanged.
                if (this._NieDrukujStopkiNordazo != value)
                {
                    this._NieDrukujStopkiNordazo = value;
                    this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.NieDrukujStopkiNordazo));
                }
            }
        }

        private bool _AutosortowanieZalacznikow;
        public bool AutosortowanieZalacznikow
        {
            get
            {
                return _AutosortowanieZalacznikow;
            }
            set
            {
                // Only a real change of the flag raises PropertyChanged, so re-setting the same
                // value leaves bound views untouched.
                if (_AutosortowanieZalacznikow != value)
                {
                    _AutosortowanieZalacznikow = value;
                    this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.AutosortowanieZalacznikow));
                }
            }
        }

        private bool _Zablokowany;

        private bool _TylkoDoOdczytu;

        private bool _Podpisany;

        private bool _Wyslany;

        private DrukWalidacja _Walidacja;

        private DrukStatusVat _StatusVat;

        private string _Identyfikator;

        private string _NazwaFirmy;

        private string _Ulica;

        private string _NumerDomu;

        private string _NumerLokalu;

        private string _KodPocztowy;

        private string _MiejscowoscPoczty;

        private string _NumerTelefonu;

        private string _AdresStronyInternetowej;

        private string _AdresPocztyElektronicznej;

        private string _Miejscowosc;

        private string _SkroconaNazwa;

        private string _NazwaWzoru;

        /// <summary>
        /// The period bounds are stored as separate integer day, month and year parts rather than
        /// as DateTime values.
        /// </summary>
        private int _MiesiacOd;

        private int _MiesiacDo;

        private int _DzienOd;

        private int _DzienDo;

        private int _RokOd;

        private int _RokDo;

        /// <summary>
        /// A single year and month kept apart from the From/To range fields above.
        /// </summary>
        private int _Rok;

        private int _Miesiac;

        private EDeklaracje _Deklaracje;

        private ElectronicFinancialStatements.ElectronicFinancialStatements _ElectronicFinancialStatements;

        /// <summary>
        /// Unlike the two collections above, this field has no CollectionChanged subscription in
        /// the code shown, so item changes in it are not relayed.
        /// </summary>
        private ObservableCollection<ImportInfo> _Imports;

        /// <summary>
        /// Rok i miesiąc pierwszego wystąpienia ostrzeżenia o niespełnieniu warunku 5-cio krotności - stałe aktywa
        /// </summary>
        private DateTime _PierwszeWystapienieOstrzezeniaOWarunku5KrotnosciStaleAktywa;

        /// <summary>
        /// Rok i miesiąc pierwszego wystąpienia ostrzeżenia o niespełnieniu warunku 5-cio krotności - środkach obrotowych
        /// </summary>
        private DateTime _PierwszeWystapienieOstrzezeniaOWarunku5KrotnosciSrodkiObrotowe;

        /// <summary>
        /// Identyfikator faktury w systemie faktura ON
        /// </summary>
        private Guid _IdentyfikatorFaktury;

        private String _Bylo;

        private String _LiczonePoDniach;

        /// <summary>
        /// A plain List, not an ObservableCollection, so adding or removing pages raises no
        /// collection notification.
        /// </summary>
        private List<Strona> _Pages;

        private string _SkrocZNazwa;

        private string _NazwaPelna;

        private int _KodForm;

        private string _AdresOgrodekJordanowski;

        private string _NumerOgrodek;

        private int _KodUs;

        /// <summary>
        /// Ustawienia dotyczące wydruku
        /// </summary>
        private OpcjeWydruku _UstawieniaWydruku;

        private bool _DeclareExport;

        /// <summary>
        /// Dodatkowa informacja o organizacji
        /// </summary>
        private AdditionalInformation _AdditionalInformation;

        /// <summary>
        /// Referenced with its full namespace path, as no using directive for that namespace
        /// appears at the top.
        /// </summary>
        private DrukProject.ExternalAttachments.Entities.ExternalAttachmentsInformation _ExternalAttachmentsInformation;
    }
}

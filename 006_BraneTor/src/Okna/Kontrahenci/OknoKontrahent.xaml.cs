/*
 * Holds the state behind a contractor edit window. It covers the contact-history collection, enum
 * lists for gender and voivodeship pickers, paired "saved dictionary value" and "value before
 * conversion" strings for address fields, and three validation flags that raise change
 * notifications for binding. The short constructor stores the id, calls UstawWartosciSlownikow
 * before InitializeComponent, and then sets the NIP/REGON layout. The long constructor chains to
 * it and only afterwards stores the mode, data kind, GUS data, VAT result and main window. The
 * layout choice therefore depends on the id alone.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.Entitites;
using ClassExtensionProject;
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Enums;
using GUSApiManager.Entities;
using KolejnoscAttributeProject;

namespace BraneTor.Okna.Kontrahenci
{
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays false when only the single-argument constructor is used, because only the extended
        /// constructor assigns it.
        /// </summary>
        private readonly bool _sprawdzanieMozliwe;
        private readonly OknoGlowneAplikacja _glowneOkno;
        private readonly VatStatusResult _vatStatusResult;
        
        
        /// <summary>
        /// Each window gets its own validator instance, created before either constructor body
        /// runs.
        /// </summary>
        private readonly FormsDataValidator _validator = new FormsDataValidator();

        private bool _trybEdycji;

        private bool _zmianaWToku;

        #region Kolekcje oraz dodatkowe pola oraz właściwości
        private ObservableCollection<KontaktHistoria> _observableCollectionHistoriaKontaktow;

        public ObservableCollection<KontaktHistoria> HistoriaKontaktowKolekcja
        {
            // Created lazily on first read and then reused, so the getter never returns null and
            // bindings keep seeing the same instance.
            get { return _observableCollectionHistoriaKontaktow ?? (_observableCollectionHistoriaKontaktow = new ObservableCollection<KontaktHistoria>()); }
        }

        /// <summary>
        /// Builds a new list of every Plec value on each read, then reorders it with
        /// SortujWgKolejnosci.
        /// </summary>
        public static List<Plec> PlecKolekcja { get { return typeof(Plec).GetEnumValues().Cast<Plec>().ToList().SortujWgKolejnosci(); } }

        /// <summary>
        /// Unlike PlecKolekcja, no reordering is applied: the values come back in the order
        /// GetEnumValues yields them, which is by underlying value.
        /// </summary>
        public static List<Wojewodztwa> WojewodztwaKolekcja { get { return typeof(Wojewodztwa).GetEnumValues().Cast<Wojewodztwa>().ToList(); } }

        /// <summary>
        /// Defaults to STANDARDOWY and can still be replaced in the extended constructor, since
        /// readonly fields may be assigned in any constructor.
        /// </summary>
        private readonly TrybOknoKontrahent _tryl = TrybOknoKontrahent.STANDARDOWY;

        /// <summary>
        /// Defaults to DANE_KONTRAHENTA unless the extended constructor supplies another kind.
        /// </summary>
        private readonly RodzajDanychKontrahenta _rodzajDanychKontrahenta = RodzajDanychKontrahenta.DANE_KONTRAHENTA;
        
        private KontrahentRelacjaExtended _wybranaRelacja;

        /// <summary>
        /// The private setter raises no PropertyChanged, so a binding is not told when this value
        /// is replaced.
        /// </summary>
        public KontrahentRelacjaExtended WybranaRelacja
        {
            get { return _wybranaRelacja; }
            private set
            {
                _wybranaRelacja = value;
            }
        }

        /// <summary>
        /// A positive value is what WylaczRegonINipPrzyModyfikacaji treats as an existing record;
        /// zero or below gets the new-record layout.
        /// </summary>
        private readonly int _idKontrahenta;


        private readonly Data _dataGus;

        private Kontakt _wybranyKontakt;

        public Kontakt WybranyKontakt
        {
            get { return _wybranyKontakt; }
            private set
            {
                _wybranyKontakt = value;
            }
        }

        private Kontrahent _kontrahent;

        public Kontrahent Kontrahent
        {
            get { return _kontrahent; }
            private set { _kontrahent = value; }
        }

        private string _gminaStara;
        /// <summary>
        /// Backed by the "Stara" field. Like the other non-correspondence saved values, it assigns
        /// without comparing and raises no notification.
        /// </summary>
        public string GminaSlownikZapisanaWartosc
        {
            get { return _gminaStara; }
            set { _gminaStara = value; }
        }

        private string _gminaKorespondencjaStara;
        /// <summary>
        /// The correspondence variants notify, and only when the value actually changes. Assigning
        /// the same string twice raises nothing.
        /// </summary>
        public string GminaKorespondencjaSlownikZapisanaWartosc
        {
            get { return _gminaKorespondencjaStara; }
            set
            {
                if (_gminaKorespondencjaStara != value)
                {
                    _gminaKorespondencjaStara = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _krajStara;
        public string KrajSlownikZapisanaWartosc
        {
            get { return _krajStara; }
            set { _krajStara = value; }
        }

        private string _krajWartoscPrzedKonwersja;
        /// <summary>
        /// Kept apart from KrajSlownikZapisanaWartosc, so the value before conversion and the
        /// dictionary value can differ.
        /// </summary>
        public string KrajWartoscPrzedKonwersja
        {
            get { return _krajWartoscPrzedKonwersja; }
            set { _krajWartoscPrzedKonwersja = value; }
        }

        private string _krajKorespondencjaStara;
        public string KrajKorespondencjaSlownikZapisanaWartosc
        {
            get { return _krajKorespondencjaStara; }
            set
            {
                if (_krajKorespondencjaStara != value)
                {
                    _krajKorespondencjaStara = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _krajKorespondencjaWartoscPrzedKonwersja;
        public string KrajKorespondencjaWartoscPrzedKonwersja
        {
            get { return _krajKorespondencjaWartoscPrzedKonwersja; }
            set { _krajKorespondencjaWartoscPrzedKonwersja = value; }
        }

        private string _wojewodztwoStara;
        public string WojewodztwoSlownikZapisanaWartosc
        {
            get { return _wojewodztwoStara; }
            set { _wojewodztwoStara = value; }
        }

        private string _wojewodztwoWartoscPrzedKonwersja;
        public string WojewodztwoWartoscPrzedKonwersja
        {
            get { return _wojewodztwoWartoscPrzedKonwersja; }
            set { _wojewodztwoWartoscPrzedKonwersja = value; }
        }

        private string _wojewodztwoKorespondencjaStara;
        public string WojewodztwoKorespondencjaSlownikZapisanaWartosc
        {
            get { return _wojewodztwoKorespondencjaStara; }
            set
            {
                if (_wojewodztwoKorespondencjaStara != value)
                {
                    _wojewodztwoKorespondencjaStara = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _wojewodztwoKorespondencjaWartoscPrzedKonwersja;
        public string WojewodztwoKorespondencjaWartoscPrzedKonwersja
        {
            get { return _wojewodztwoKorespondencjaWartoscPrzedKonwersja; }
            set { _wojewodztwoKorespondencjaWartoscPrzedKonwersja = value; }
        }

        private string _urzadSkarbowyStara;
        public string UrzadSkarbowySlownikZapisanaWartosc
        {
            get { return _urzadSkarbowyStara; }
            set { _urzadSkarbowyStara = value; }
        }
        #endregion dodatkowe pola oraz właściwości

        #region Publiczne właściwości do InvalidControlsManager

        #region IsInvalid

        private bool _nipIsInvalid;

        /// <summary>
        /// The property name comes from the MembersOf expression helper rather than from
        /// CallerMemberName. Notification fires only on a real true/false change.
        /// </summary>
        public bool NipIsInvalid { 
            get{ return _nipIsInvalid; }
            set
            {
                if (_nipIsInvalid != value)
                {
                    _nipIsInvalid = value;
                    OnPropertyChanged(ClassExtensionProject.MembersOf<OknoKontrahent>.GetName(() => NipIsInvalid));
                }
            }     
        }

        private bool _peselIsInvalid;

        public bool PeselIsInvalid
        {
            get { return _peselIsInvalid; }
            set
            {
                if (_peselIsInvalid != value)
                {
                    _peselIsInvalid = value;
                    OnPropertyChanged(ClassExtensionProject.MembersOf<OknoKontrahent>.GetName(() => PeselIsInvalid));
                }
            }
        }

        private bool _regonIsInvalid;

        public bool RegonIsInvalid
        {
            get { return _regonIsInvalid; }
            set
            {
                if (_regonIsInvalid != value)
                {
                    _regonIsInvalid = value;
                    OnPropertyChanged(ClassExtensionProject.MembersOf<OknoKontrahent>.GetName(() => RegonIsInvalid));
                }
            }

        }
        #endregion IsInvalid
        #endregion Publiczne właściwości do InvalidControlsManager

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed. Copying the
        /// event to a local first means a handler removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged

        #region Konstruktor
        /// <summary>
        /// UstawWartosciSlownikow runs before InitializeComponent. WylaczRegonINipPrzyModyfikacaji
        /// must run after it, because it sets properties on textBoxNip, textBoxRegon and buttonGUS,
        /// which are created by InitializeComponent.
        /// </summary>
        public OknoKontrahent(int idKontrahent)
        {
            _idKontrahenta = idKontrahent;

            UstawWartosciSlownikow();

            InitializeComponent();

            WylaczRegonINipPrzyModyfikacaji();
        }

        /// <summary>
        /// The chained constructor runs completely first. As a result, the XAML is loaded and the
        /// NIP/REGON layout is already fixed before tryb, rodzaj and the other arguments are
        /// stored.
        /// </summary>
        public OknoKontrahent(int idKontrahent, TrybOknoKontrahent tryb, RodzajDanychKontrahenta rodzajDanychKontrahenta, bool sprawdzanieMozliwe,
            OknoGlowneAplikacja glowneOkno, Data dataGus, VatStatusResult vatStatusResult) : this(idKontrahent)
        {
            _tryl = tryb;
            _rodzajDanychKontrahenta = rodzajDanychKontrahenta;
            _sprawdzanieMozliwe = sprawdzanieMozliwe;
            _glowneOkno = glowneOkno;
            _dataGus = dataGus;
            _vatStatusResult = vatStatusResult;
        }
        #endregion Konstruktor

        /// <summary>
        /// Example: id 15 gives NIP width 180, REGON width 300 and a collapsed GUS button. Id 0
        /// gives widths 100 and 220 with the button visible.
        /// </summary>
        void WylaczRegonINipPrzyModyfikacaji()
        {
            Visibility visibility = Visibility.Visible;

            if (_idKontrahenta > 0)
            {
                textBoxNip.Width = 180;

                textBoxRegon.Width = 300;

                visibility = Visibility.Collapsed;
            }
            else
            {
                textBoxNip.Width = 100;

                textBoxRegon.Width = 220;
            }

            buttonGUS.Visibility = visibility;
        }
    }
}

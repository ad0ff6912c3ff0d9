/*
 * Part of a designer control model whose properties are edited in a WPF property grid and saved as
 * XML. Properties marked XmlIgnore (ToolTip, Content, IsChecked, MaxLength) keep no state of their
 * own. They read and write through a proxy with KontrolkaProxy.GetValue and SetValue, so a write
 * takes effect only once kontrolkaProxy is set. The other properties keep their values in plain
 * backing fields. Setters report changes through OnPropertyChanged so the grid and the parent stay
 * in step. The constructor sets defaults and subscribes to the filter-group collection, whose
 * changes then rebuild either a multiple-choice list or a ComboBox/ListBox selection.
 */
using System;
using System.Collections.Generic;
using DrukProject.Proxy;
using DrukProject.Kontrolki;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls.WpfPropertyGrid;
using WpfPropertyGrid = System.Windows.Controls.WpfPropertyGrid;
using System.Xml.Serialization;
using DrukProject.Enums;
using DrukProject.Entities;
using System.Windows.Controls;
using System.Collections.Specialized;
using BazaKontrahentowProject.Enums;
using DrukProject.Atrybuty;
using DrukProject.Entities.Parametry;
using BraneTorSumator.Entities;
using BraneTorSharedEntities;


namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        #region [________ FIELDS ________]

        private List<Blad> bledy;
        private int numer;
        private string nazwa;
        private string klucz;
        private string opis;
        private string etykieta;
        private string grupa;
        private string wartosc;
        private KontrolkaProxy kontrolkaProxy;
        /// <summary>
        /// A new control starts in column 2 rather than column 0.
        /// </summary>
        private int kolumna = 2;
        private int wiersz;
        private bool zablokowana;
        /// <summary>
        /// A new control starts visible.
        /// </summary>
        private bool widoczna = true;
        private RodzajWypelnienia rodzajWypelnienia;
        private RodzajSlownika rodzajSlownika;
        private SposobyWyswietlaniaSlownika sposobWyswietlaniaSlownika;
        private SposobWyswietlaniaListyWielokrotnegoWyboru sposobWyswietlaniaListyMultie;
        private int szerokosc;
        private int wysokosc;
        private string formula;
        private bool wymagana;
        private string wzorzec;
        private RodzajKontrolki _rodzajKontrolki;
        private int przesuniecie;
        private TypWartosci typWartosci;
        private ZakresZnakow zakresZnakow;
        private string _adresDoStrony;
        private bool wyswietlJakoKomunikat;
        private bool tylkoDoOdczytu;
        private SymbolZaznaczenia _symbolZaznaczenia;
        private string format;
        private bool wyswietlJakoPrzykrywka;
        private string dodatkowyTekst;
        private List<MyItemMultipleChoice> elementyWielokrotnegoWyboru;
        private ObservableCollection<string> zaznaczoneElementy;
        private SumatorResult wynikSumatora;
        private object wartoscPoprzednia;
        private bool obliczona;
        private bool zmieniona;
        private bool wyczyszczona;
        private bool zaladowana;
        private bool zapisana;
        private MultipleChoicesListSelectionKind multipleChoicesListSelectionKind;
        private SposobWyswietlaniaSumatora sposobWyswietlaniaSumatora;
        private SumatorRodzajeMiejscPoPrzecinku sumatorMiejscaPoPrzecinku;
        private bool sumatorAktywny;
        private ObservableCollection<string> grupyDoFiltrowania;
        private bool filtrowanieAktywne;
        private ParametryKontrolki parametry;
        private ParametryKontrolki parametryDomyslne;
        private bool parametryZmienione;

        #endregion

        #region [________ KONSTRUKTOR ________]


        /// <summary>
        /// Defaults are assigned through the properties, not the fields, so their setters and any
        /// notifications run during construction.
        /// </summary>
        public Kontrolka()
        {
            Rodzaj = RodzajKontrolki.Brak;
            Bledy = new List<Blad>();
            // Default size of the multiple-choice list window: 230 tall and 500 wide.
            WysokoscOknaListyWielokrotnegoWyboru = 230;
            SzerokoscOknaListyWielokrotnegoWyboru = 500;
            SelectedMultipleChoicesId = new ObservableCollection<string>();
            SumatorResult = new SumatorResult();
            GrupyDoFiltrowania = new ObservableCollection<string>();
            SumatorMiejscaPoPrzecinku = SumatorRodzajeMiejscPoPrzecinku.TAK_JAK_W_KONTROLCE;


            // Removing the handler before adding it means this collection never holds the handler
            // twice. On a freshly created collection the removal has no effect.
            GrupyDoFiltrowania.CollectionChanged -= GrupyDoFiltrowania_CollectionChanged;
            GrupyDoFiltrowania.CollectionChanged += GrupyDoFiltrowania_CollectionChanged;
        }


        /// <summary>
        /// Runs on every kind of collection change (add, remove, replace or reset), with no look at
        /// the event arguments.
        /// </summary>
        void GrupyDoFiltrowania_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The multiple-choice list takes precedence. The early return keeps the
            // ComboBox/ListBox reconfiguration from also running when both could apply.
            if (PokazListeWielokrotnegoWyboru)
            {
                MultipleChoiceSmartTagChanged();
                return;
            }

            // Control kinds other than ComboBox and ListBox ignore group changes.
            if ((Rodzaj == RodzajKontrolki.ComboBox) || (Rodzaj == RodzajKontrolki.ListBox))
                ConfigureSelectedValueUsingGroups();
        }
        #endregion

        #region [________ PROPERTIES ________]


        /// <summary>
        /// Shown in the grid as "Etykieta" and left out of XML because the value lives on the proxy
        /// object.
        /// </summary>
        [NotifyParentProperty(true)]
        [WpfPropertyGrid.PropertyOrder(3)]
        [Category("1. Ogólne")]
        [Atrybuty.BaseProperty(true)]
        [XmlIgnore]
        [DisplayName("Etykieta")]
        public object ToolTip
        {
            get
            {
                if (KontrolkaProxyProperty != null)
                {
                    // A tooltip whose text is empty is reported as null, so an empty string and an
                    // absent tooltip look the same to callers.
                    if (KontrolkaProxyProperty.ToolTip != null && KontrolkaProxyProperty.ToolTip.ToString() != string.Empty)
                        return KontrolkaProxyProperty.ToolTip;
                    else
                        return null;
                }
                return null;
            }
            set
            {
                // Without a proxy the assignment is dropped silently and no notification is
                // raised.
                if (KontrolkaProxyProperty != null)
                {
                    if (value != null)
                    {
                        // The value is normalised to match the getter. For example, assigning ""
                        // when no tooltip is set turns the value into null, which equals the
                        // getter's null, so nothing is written.
                        if (value.ToString() == string.Empty)
                            value = null;
                    }

                    // This is reference equality on object. A different string instance with the
                    // same text still counts as a change, so it is written and notified.
                    if (value == ToolTip)
                        return;

                    KontrolkaProxyProperty.ToolTip = value;
                    OnPropertyChanged("ToolTip");
                }
            }
        }


        [Atrybuty.BaseProperty(true)]
        [Browsable(true)]
        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [WpfPropertyGrid.PropertyOrder(5)]
        [XmlIgnore]
        public object Content
        {
            get
            {

                // Any exception while reading through the proxy is swallowed and reported as null.
                try
                {

                    object value = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "Content");

                    return value;
                }
                catch
                {

                    return null;
                }

            }
            set
            {
                // The guard checks the kontrolkaProxy field. Without it the assignment is ignored
                // and no notification is raised.
                if (kontrolkaProxy == null)
                    return;

                // This is a reference comparison, so boxed values or distinct instances with equal
                // content are still written again.
                if (value == Content)
                    return;

                KontrolkaProxy.SetValue(KontrolkaProxyProperty, "Content", value);
                OnPropertyChanged("Content");
            }
        }



        [WpfPropertyGrid.PropertyOrder(8)]
        [DisplayName("Zaznaczone")]
        [Category("3. Treść")]
        [Atrybuty.BaseProperty(true)]
        [XmlIgnore]
        [NotifyParentProperty(true)]
        public override bool IsChecked
        {
            get
            {
                // An exception while reading, including a failed cast of a non-bool value, makes
                // the control read as unchecked.
                try
                {
                    object value = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "IsChecked");
                    bool val;

                    // A missing value from the proxy also counts as unchecked.
                    if (value == null)
                        val = false;
                    else
                        val = (bool)value;

                    return val;
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                if (kontrolkaProxy == null)
                    return;

                // Booleans compare by value here, so assigning the current state neither writes
                // nor notifies.
                if (value == IsChecked)
                    return;

                KontrolkaProxy.SetValue(KontrolkaProxyProperty, "IsChecked", value);
                // Runs after the proxy already holds the new state and before listeners hear of
                // the change.
                SpecifiedUstaw();
                OnPropertyChanged("IsChecked");
            }
        }




        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [DisplayName("Symbol")]
        [Atrybuty.BaseProperty(false)]
        [WpfPropertyGrid.PropertyOrder(9)]
        public SymbolZaznaczenia SymbolZaznaczenia
        {
            get
            {
                return _symbolZaznaczenia;
            }
            // Unlike WyswietlJakoKomunikat, this setter notifies on every assignment, even when
            // the value is unchanged.
            set
            {
                _symbolZaznaczenia = value;
                OnPropertyChanged("SymbolZaznaczenia");
            }
        }





        [Atrybuty.BaseProperty(false)]
        [DisplayName("Format")]
        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [WpfPropertyGrid.PropertyOrder(11)]
        public override string FormatWartosci
        {
            get
            {
                return format;
            }
            // Notifies on every assignment, whether or not the format changed.
            set
            {
                format = value;
                OnPropertyChanged("FormatWartosci");
            }
        }



        /// <summary>
        /// Podaj maksymalną liczbę znaków
        /// </summary>
        [NotifyParentProperty(true)]
        [XmlIgnore]
        [Atrybuty.BaseProperty(true)]
        [WpfPropertyGrid.PropertyOrder(12)]
        [DisplayName("Liczba znaków")]
        [Category("3. Treść")]
        public int MaxLength
        {
            get
            {
                try
                {
                    // A null value, a failed read or a value that is not a boxed int all fall
                    // through to 0.
                    object value = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "MaxLength");

                    if (value != null)
                        return (int)value;
                }
                catch { }

                return 0;
            }
            set
            {
                if (kontrolkaProxy == null)
                    return;

                // The comparison is against the value currently on the proxy, so setting the same
                // length again causes no write or notification.
                if (value != MaxLength)
                {
                    KontrolkaProxy.SetValue(KontrolkaProxyProperty, "MaxLength", value);
                    OnPropertyChanged("MaxLength");
                }
            }
        }




        [NotifyParentProperty(true)]
        [WpfPropertyGrid.PropertyOrder(13)]
        [Atrybuty.BaseProperty(false)]
        [DisplayName("Link")]
        [Category("3. Treść")]
        public string AdresDoStrony
        {
            get
            {
                return _adresDoStrony;
            }
            // Notifies on every assignment, whether or not the link changed.
            set
            {
                _adresDoStrony = value;
                OnPropertyChanged("AdresDoStrony");
            }
        }



        [Category("3. Treść")]
        [Atrybuty.BaseProperty(false)]
        [ForAllProperty(false)]
        [DisplayName("Komunikat")]
        [WpfPropertyGrid.PropertyOrder(14)]
        [NotifyParentProperty(true)]
        public bool WyswietlJakoKomunikat
        {
            get
            {
                return wyswietlJakoKomunikat;
            }
            // The field is set and the notification raised only when the value actually changes.
            set
            {
                if (value != wyswietlJakoKomunikat)
                {
                    wyswietlJakoKomunikat = value;
                    OnPropertyChanged("WyswietlJakoKomunikat");
                }
            }
        }


        /// <summary>
        /// Hidden from the property grid but not marked XmlIgnore, so it still takes part in XML
        /// serialization.
        /// </summary>
        [Atrybuty.BaseProperty(false)]
        [ForAllProperty(false)]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public bool WyswietlJakoPrzykrywka
        {
            get
            {
                return wyswietlJakoPrzykrywka;
            }
            // The notification is raised only on a real change.
            set
            {
                if (wyswietlJakoPrzykrywka != value)
                {
                    wyswietlJakoPrzykrywka = value;
                    OnPropertyChanged("WyswietlJakoPrzykrywka");
                }

            }
        }


        [DrukProject.Atrybuty.BaseProperty(false)]
        [System.ComponentModel.Category("2. Format i obliczenia")]
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Obsługa wyświetlania akceptacji oraz komunikatów o błędach
        /// </summary>
        public List<Blad> Bledy
        {
            get
            {
                return bledy;
            }
            // Only replacing the whole list raises a notification. Adding or removing errors
            // inside the list does not, because List<Blad> raises no change events.
            set
            {
                bledy = value;
                OnPropertyChanged("Blad");
            }
        }

        #endregion

        #region [________  EVENTS FIELD  ________]


        /// <summary>
        /// Raised through OnPropertyChanged by the setters above. The grid and parent objects use
        /// it to pick up new values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler CalculationsValueChanged;
        #endregion
    }
}

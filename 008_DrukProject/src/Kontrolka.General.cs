/*
 * Part of Kontrolka that defines its editable settings for a WPF property grid, where Category,
 * DisplayName, PropertyOrder and Browsable decide grouping, labels, order and visibility. Most
 * setters store into a backing field and then raise OnPropertyChanged, usually skipping equal
 * values. Top and TabIndex are not stored here; they read and write KontrolkaProxyProperty and
 * fall back to fixed defaults while no proxy is attached. The static ParametrUstaw applies one
 * named parameter to any WPF UIElement. For ComboBox or ListBox Items it rebinds the existing
 * items; otherwise it finds a property by reflection, converts the value and sets it.
 */
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using DrukProject.Atrybuty;
using DrukProject.Converters;
using DrukProject.Entities;
using DrukProject.Kontrolki;
using DrukProject.Proxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        /// <summary>
        /// Backing fields for the properties of the same names below; each is written only by its
        /// setter, which then raises the change notification.
        /// </summary>
        private string domyslnyKodSlownika;
        private bool identyfikatorPliku;
        private string kodSlownika;
        private bool printable;
        private int rozstrzal;
        [PropertyOrder(4)]
        [ReadOnly(true)]
        [Category("1. Ogólne")]
        [BaseProperty(false)]
        public override Enums.RodzajKontrolki Rodzaj
        {
            get { return this._rodzajKontrolki; }
            set
            {
                // No equality check, so assigning the current value still notifies listeners.
                this._rodzajKontrolki = value;
                OnPropertyChanged("Rodzaj");
            }
        }

        [BaseProperty(false)]
        [DisplayName("Rozstrzał")]
        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [PropertyOrder(4)]
        public int Rozstrzal
        {
            get { return rozstrzal; }
            set
            {
                // Reads through the getter, which returns rozstrzal, so an equal value returns
                // before any notification.
                if (Rozstrzal == value)
                    return;

                rozstrzal = value;
                OnPropertyChanged("Rozstrzal");
            }
        }

        [BaseProperty(true)]
        [XmlIgnore]
        [Category("4. Rozmiar i położenie")]
        [DisplayName("Od góry")]
        [PropertyOrder(3)]
        [NotifyParentProperty(true)]
        public double Top
        {
            get
            {
                // Position lives on the proxy; without one the control reports 0.
                if (KontrolkaProxyProperty != null)
                    return KontrolkaProxyProperty.Top;
                else
                    return 0;
            }

            set
            {
                // Without a proxy the assignment is silently dropped, so a Top set before the
                // proxy is attached is lost and no notification is raised.
                if (KontrolkaProxyProperty == null || value == this.Top)
                    return;

                KontrolkaProxyProperty.Top = value;
                OnPropertyChanged("Top");
            }
        }

        [BaseProperty(true)]
        [XmlIgnore]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public int TabIndex
        {
            get
            {
                // Without a proxy the tab index reads as int.MaxValue, the largest possible int.
                if (KontrolkaProxyProperty != null)
                    return KontrolkaProxyProperty.TabIndex;
                else
                    return int.MaxValue;
            }

            set
            {
                // As with Top, nothing is stored or notified until a proxy exists; an equal value
                // is also ignored.
                if (KontrolkaProxyProperty != null)
                {
                    if (value != TabIndex)
                    {
                        KontrolkaProxyProperty.TabIndex = value;
                        OnPropertyChanged("TabIndex");
                    }
                }
            }
        }
        
        [BaseProperty(false)]
        [Category("2. Format i obliczenia")]
        [DisplayName("Typ wartości")]
        [PropertyOrder(1)]
        public override Enums.TypWartosci TypWartosci
        {
            get { return this.typWartosci; }
            set
            {
                // Like Rodzaj, notifies on every assignment, including an unchanged value.
                this.typWartosci = value;
                OnPropertyChanged("TypWartosci");
            }
        }
        
        
        [Browsable(false)]
        [BaseProperty(false)]
        public override string KodSlownika
        {
            get
            {
                return this.kodSlownika;
            }

            set
            {
                // String == compares by content, so setting an equal string, or null when already
                // null, raises nothing.
                if (this.kodSlownika == value)
                {
                    return;
                }
                this.kodSlownika = value;
                this.OnPropertyChanged("KodSlownika");
            }
        }

        

        /// <summary>
        /// Browsable(false) hides this property from the grid even though it carries category,
        /// label and order attributes.
        /// </summary>
        [BaseProperty(false)]
        [Category("2. Format i obliczenia")]
        [PropertyOrder(4)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        [DisplayName("Wymagane")]
        public bool PoleWymagane
        {
            get { return this.wymagana; }
            set
            {
                if (this.wymagana == value)
                    return;
                this.wymagana = value;
                // The notification name comes from GetPropertyName applied to a lambda of this
                // property instead of a string literal.
                this.OnPropertyChanged(this.GetPropertyName(() => PoleWymagane));
            }
        }

        [Category("1. Ogólne")]
        [PropertyOrder(7)]
        [DisplayName("Drukowalne")]
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        public bool Printable
        {
            get { return this.printable; }
            set
            {
                // No equality guard: every assignment raises Printable.
                this.printable = value;
                this.OnPropertyChanged("Printable");
            }
        }
        
        
        [Category("1. Ogólne")]
        [PropertyOrder(8)]
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        [DisplayName("Wypełn. domyślne")]
        public Enums.RodzajWypelnienia RodzajWypelnienia
        {
            get { return this.rodzajWypelnienia; }
            set
            {
                // Enum values compare by value; an unchanged value returns without notifying.
                if (this.rodzajWypelnienia == value)
                    return;
                this.rodzajWypelnienia = value;
                this.OnPropertyChanged("RodzajWypelnienia");
            }
        }

        [Category("1. Ogólne")]
        [PropertyOrder(9)]
        [BaseProperty(false)]
        [DisplayName("Rodzaj słownika")]
        [NotifyParentProperty(true)]
        public RodzajSlownika RodzajSlownika
        {
            get { return this.rodzajSlownika; }
            set
            {
                // Same guard pattern: only a different RodzajSlownika is stored and announced.
                if (this.rodzajSlownika == value)
                    return;
                this.rodzajSlownika = value;
                this.OnPropertyChanged("RodzajSlownika");
            }
        }

        [Category("1. Ogólne")]
        [PropertyOrder(10)]
        [BaseProperty(false)]        
        [DisplayName("Wyświetlanie słownika")]
        [NotifyParentProperty(true)]
        public SposobyWyswietlaniaSlownika SposobWyswietlaniaSlownika
        {
            get { return this.sposobWyswietlaniaSlownika; }
            set
            {
                // Only a different display mode is stored and announced.
                if (this.sposobWyswietlaniaSlownika == value)
                    return;
                this.sposobWyswietlaniaSlownika = value;
                this.OnPropertyChanged("SposobWyswietlaniaSlownika");
            }
        } 


        [Category("1. Ogólne")]
        [PropertyOrder(11)]
        [BaseProperty(false)]
        [DisplayName("Domyślny kod słownika")]
        [NotifyParentProperty(true)]
        public string DomyslnyKodSlownika
        {
            get { return this.domyslnyKodSlownika; }
            set
            {
                // Equal strings by content return early, as in KodSlownika.
                if (this.domyslnyKodSlownika == value)
                    return;
                this.domyslnyKodSlownika = value;
                this.OnPropertyChanged("DomyslnyKodSlownika");
            }
        }

        [Category("1. Ogólne")]
        [PropertyOrder(12)]
        [BaseProperty(false)]
        [DisplayName("Identyfikator pliku")]
        [NotifyParentProperty(true)]
        public bool IdentyfikatorPliku
        {
            get { return this.identyfikatorPliku; }
            set
            {
                // Only a real change of the flag is stored and announced.
                if (this.identyfikatorPliku == value)
                    return;
                this.identyfikatorPliku = value;
                this.OnPropertyChanged("IdentyfikatorPliku");
            }
        }

        /// <summary>
        /// Parametrs the ustaw.
        /// </summary>
        /// <param name="kontrolka">Kontrolka.</param>
        /// <param name="parametr">Parametr.</param>
        /// <param name="wartosc">Wartosc.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ParametrUstaw(System.Windows.UIElement kontrolka, Enums.UIElementParametry parametr, object wartosc)
        {
            PropertyInfo kontrolkaPropertyInfo;

            // Items on a list control is handled separately and always returns at the end of the
            // branch, so wartosc is never used in it.
            if ((kontrolka is ComboBox || kontrolka is ListBox) && parametr == Enums.UIElementParametry.Items)
            {
                if (kontrolka is ComboBox)
                {
                    var withBlock = (ComboBox)kontrolka;
                    var items = new List<MyItemStringDecimal>();

                    // Each existing item is cast to MyItemStringDecimal and copied into a new
                    // object, so any item of another type throws InvalidCastException.
                    foreach (MyItemStringDecimal item in withBlock.Items)
                        items.Add(new MyItemStringDecimal()
                        {
                            Tekst = item.Tekst,
                            Wartosc = item.Wartosc,
                            Grupa = item.Grupa
                        });

                    // The copied list becomes the ItemsSource; selection uses Wartosc as the value
                    // and Tekst as the shown text.
                    withBlock.IsSynchronizedWithCurrentItem = false;
                    withBlock.IsTextSearchEnabled = false;
                    withBlock.ItemsSource = items;
                    withBlock.SelectedValuePath = "Wartosc";
                    withBlock.DisplayMemberPath = "Tekst";

                    // The typed text is saved before rebinding and kept only if some item's Tekst
                    // matches it exactly; for example Text "abc" with an item "ABC" is cleared to
                    // empty.
                    string wartoscComboBoxText = withBlock.Text;

                    if (string.IsNullOrEmpty(wartoscComboBoxText) == false)
                    {
                        bool wartoscIstnieje = false;

                        foreach (MyItemStringDecimal item in items)
                        {
                            if (item.Tekst == wartoscComboBoxText)
                            {
                                wartoscIstnieje = true;

                                break;
                            }
                        }

                        if (wartoscIstnieje == false)
                            wartoscComboBoxText = string.Empty;
                    }

                    // Clearing before restoring makes the final assignment a real change even when
                    // the saved text equals the current one.
                    withBlock.Text = string.Empty;
                    withBlock.Text = wartoscComboBoxText;
                }
                else if (kontrolka is ListBox)
                {
                    // Same copy and rebinding as for ComboBox, without the text restore.
                    var withBlock2 = (ListBox)kontrolka;
                    var items = new List<MyItemStringDecimal>();

                    foreach (MyItemStringDecimal item in withBlock2.Items)
                        items.Add(new MyItemStringDecimal()
                        {
                            Tekst = item.Tekst,
                            Wartosc = item.Wartosc,
                            Grupa = item.Grupa
                        });

                    withBlock2.IsSynchronizedWithCurrentItem = false;
                    withBlock2.IsTextSearchEnabled = false;
                    withBlock2.ItemsSource = items;
                    withBlock2.SelectedValuePath = "Wartosc";
                    withBlock2.DisplayMemberPath = "Tekst";
                }

                return;
            }

            // The property is found by the enum member's name, so a member named Width would
            // target the control's Width property; no match simply returns.
            kontrolkaPropertyInfo = kontrolka.GetType().GetProperty(parametr.ToString());
            if (kontrolkaPropertyInfo == null)
                return;

            // Properties that cannot be both read and written are skipped without error.
            if (kontrolkaPropertyInfo.CanWrite == false)
                return;

            if (kontrolkaPropertyInfo.CanRead == false)
                return;

            Type kontrolkaType = kontrolkaPropertyInfo.PropertyType;

            // A null value leaves the property untouched, so this method cannot clear a property.
            if (wartosc == null)
                return;

            // Only non-list controls get conversion; for ComboBox and ListBox the value must
            // already fit the property type or SetValue throws.
            if (kontrolka is ComboBox == false && kontrolka is ListBox == false)
            {
                // For a nullable property the underlying type is the target; e.g. a double?
                // property with wartosc "12" converts through the current culture to 12.0, while
                // text that cannot convert throws.
                Type wartoscType = Nullable.GetUnderlyingType(kontrolkaType);
                wartosc = System.Convert.ChangeType(wartosc, wartoscType ?? kontrolkaType);
            }

            // The null third argument means no index, since these are ordinary non-indexed
            // properties.
            kontrolkaPropertyInfo.SetValue(kontrolka, wartosc, null);
        }
    }
}

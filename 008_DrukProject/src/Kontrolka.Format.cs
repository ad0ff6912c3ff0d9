/*
 * Holds part of the Kontrolka class: the properties that a WPF property grid shows, grouped by
 * Category, ordered by PropertyOrder within each group and labelled by DisplayName. Most setters
 * compare the new value with the stored one and return early when they match. Otherwise they store
 * the value and raise OnPropertyChanged with a name that MembersOf<Kontrolka>.GetName reads from a
 * lambda, so listeners hear only of real changes. Guid and Id skip that check and notify on every
 * set. Height keeps no value of its own and reads and writes through KontrolkaProxyProperty.
 */
using ClassExtensionProject;
using DrukProject.Atrybuty;
using DrukProject.Edytory;
using DrukProject.Entities;
using DrukProject.Enums;
using DrukProject.Proxy;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Controls.WpfPropertyGrid;
using System.Xml.Serialization;

namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        /// <summary>
        /// Backing fields for the notifying properties below; each setter compares against its
        /// field before writing, so these hold the last value that was announced.
        /// </summary>
        private bool pokazKalendarz;
        private string guid;
        private bool poleNieMozeBycPuste;
        private int wysokoscOknaListyWielokrotnegoWyboru;
        private bool vatStatusCheck;
        private int szerokoscOknaListyWielokrotnegoWyboru;
        private string id;
        private bool pokazListeWielokrotnegoWyboru;
        private bool obslugujJakRadioButton;
        /// <summary>
        /// Auto-property edited through TextDialogEditor; its setter raises no PropertyChanged, so
        /// a change made in code does not reach bound views.
        /// </summary>
        [BaseProperty()]
        [DisplayName("Formuła")]
        [PropertyOrder(3)]
        [Category("2. Format i obliczenia")]
        [PropertyEditor(typeof(TextDialogEditor))]
        [NotifyParentProperty(true)]
        public string Formula { get; set; }

        /// <summary>
        /// Unlike most properties in this category, this one carries no ForAllProperty attribute.
        /// </summary>
        [Category("2. Format i obliczenia")]
        [DisplayName("Pole nie puste")]
        [BaseProperty()]
        [NotifyParentProperty(true)]
        [PropertyOrder(4)]
        public bool PoleNieMozeBycPuste
        {
            get
            {
                return poleNieMozeBycPuste;
            }

            set
            {
                if (poleNieMozeBycPuste == value)
                    return;

                poleNieMozeBycPuste = value;

                // Builds the expression m => m.PoleNieMozeBycPuste by looking up the getter method
                // through reflection, and passes the lambda to MembersOf<Kontrolka>.GetName to get
                // the name to raise. GetType() returns the runtime type, so the lookup runs
                // against the actual object's type.
                var parameter = Expression.Parameter(typeof(Kontrolka), "m");
                var expression = Expression.Property(parameter, GetType().GetMethod("get_PoleNieMozeBycPuste", new Type[] { }));

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(Expression.Lambda<Func<Kontrolka, bool>>(expression, parameter)));
            }
        }

        [Category("2. Format i obliczenia")]
        [ForAllProperty()]
        [DisplayName("Sprawdż status VAT")]
        [NotifyParentProperty(true)]
        [BaseProperty()]
        [PropertyOrder(5)]
        public bool VatStatusCheck
        {
            get { return vatStatusCheck; }
            set
            {
                if (vatStatusCheck == value)
                    return;

                vatStatusCheck = value;

                // The expression tree and the reflection lookup are built only when
                // PropertyChanged has subscribers. The new value is stored either way, so a
                // listener that attaches later still reads the current value.
                if (PropertyChanged != null)
                {
                    var parameter = Expression.Parameter(typeof(Kontrolka), "m");
                    var expression = Expression.Property(parameter, GetType().GetMethod("get_VatStatusCheck", new Type[] { }));

                    OnPropertyChanged(MembersOf<Kontrolka>.GetName(Expression.Lambda<Func<Kontrolka, bool>>(expression, parameter)));
                }
            }
        }

        [Category("2. Format i obliczenia")]
        [NotifyParentProperty(true)]
        [PropertyOrder(7)]
        [DisplayName("Grupa")]
        [ForAllProperty()]
        [BaseProperty()]
        public string GroupName
        {
            get
            {
                // A null backing field reads as an empty string, so consumers never receive null
                // from this getter.
                return grupa == null ? String.Empty
                                          : grupa;
            }
            set
            {
                // Compares through the getter rather than the field, so null and "" count as
                // equal. For example, with grupa null, setting "" returns here and grupa stays
                // null with no notification.
                if (GroupName == value)
                    return;

                grupa = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => GroupName));
            }
        }

        [Category("2. Format i obliczenia")]
        [NotifyParentProperty(true)]
        [PropertyOrder(6)]
        [ForAllProperty()]
        [BaseProperty()]
        [DisplayName("Jak radio")]
        public bool ObslugujJakRadioButton
        {
            get
            {
                return obslugujJakRadioButton;
            }
            set
            {
                // Compares through the getter, which returns the field unchanged, so this behaves
                // like a direct field comparison.
                if (ObslugujJakRadioButton == value)
                    return;

                obslugujJakRadioButton = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => ObslugujJakRadioButton));
            }
        }

        [Category("2. Format i obliczenia")]
        [BaseProperty()]
        [ForAllProperty()]
        [PropertyOrder(8)]
        [NotifyParentProperty(true)]
        [DisplayName("Kalendarz")]
        public bool PokazKalendarz
        {
            get
            {
                return pokazKalendarz;
            }

            set
            {
                if (PokazKalendarz == value)
                    return;

                pokazKalendarz = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => PokazKalendarz));
            }
        }

        [PropertyOrder(10)]
        [BaseProperty()]
        [ForAllProperty()]
        [Category("2. Format i obliczenia")]
        [NotifyParentProperty(true)]
        [DisplayName("Lista wiel. wyb.")]
        public bool PokazListeWielokrotnegoWyboru
        {
            get
            {
                return pokazListeWielokrotnegoWyboru;
            }

            set
            {
                if (pokazListeWielokrotnegoWyboru == value)
                    return;

                pokazListeWielokrotnegoWyboru = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => PokazListeWielokrotnegoWyboru));
            }
        }

        /// <summary>
        /// Enum-valued option for the multiple-choice list. Assigning the value it already holds is
        /// ignored and raises nothing.
        /// </summary>
        [ForAllProperty()]
        [BaseProperty()]
        [PropertyOrder(11)]
        [Category("2. Format i obliczenia")]
        [NotifyParentProperty(true)]
        [DisplayName("Rodzaj listy wiel. wyb.")]
        public MultipleChoicesListSelectionKind RodzajListyWielokrotnegoWyboru
        {
            get
            {
                return multipleChoicesListSelectionKind;
            }

            set
            {
                if (multipleChoicesListSelectionKind == value)
                    return;

                multipleChoicesListSelectionKind = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => RodzajListyWielokrotnegoWyboru));
            }
        }

        [ForAllProperty()]
        [PropertyOrder(12)]
        [BaseProperty()]
        [DisplayName("Wyświetlanie listy wiel. wyb.")]
        [NotifyParentProperty(true)]
        [Category("2. Format i obliczenia")]
        public SposobWyswietlaniaListyWielokrotnegoWyboru SposobWyswietlaniaListyWielokrotnegoWyboru
        {
            get { return sposobWyswietlaniaListyMultie; }
            set
            {
                if (sposobWyswietlaniaListyMultie == value)
                    return;

                sposobWyswietlaniaListyMultie = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => SposobWyswietlaniaListyWielokrotnegoWyboru));
            }
        }

        /// <summary>
        /// No range check: zero or negative heights are stored and announced just like any other
        /// value; the width property below works the same way.
        /// </summary>
        [ForAllProperty()]
        [BaseProperty()]
        [NotifyParentProperty(true)]
        [Category("2. Format i obliczenia")]
        [PropertyOrder(13)]
        [DisplayName("Wysokość okna listy wiel. wyb.")]
        public int WysokoscOknaListyWielokrotnegoWyboru
        {
            get
            {
                return wysokoscOknaListyWielokrotnegoWyboru;
            }
            set
            {
                if (wysokoscOknaListyWielokrotnegoWyboru == value)
                    return;

                wysokoscOknaListyWielokrotnegoWyboru = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => WysokoscOknaListyWielokrotnegoWyboru));
            }
        }

        [DisplayName("Szerokość okna listy wiel. wyb.")]
        [PropertyOrder(14)]
        [Category("2. Format i obliczenia")]
        [ForAllProperty]
        [BaseProperty()]
        [NotifyParentProperty(true)]
        public int SzerokoscOknaListyWielokrotnegoWyboru
        {
            get
            {
                return szerokoscOknaListyWielokrotnegoWyboru;
            }
            set
            {
                if (szerokoscOknaListyWielokrotnegoWyboru == value)
                    return;

                szerokoscOknaListyWielokrotnegoWyboru = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => SzerokoscOknaListyWielokrotnegoWyboru));
            }
        }

        /// <summary>
        /// Overrides the base PokazSumator so that the attributes here drive how it appears in the
        /// grid, and so that a change raises PropertyChanged through this class.
        /// </summary>
        [NotifyParentProperty(true)]
        [DisplayName("Sumator")]
        [BaseProperty()]
        [ForAllProperty]
        [PropertyOrder(15)]
        [Category("2. Format i obliczenia")]
        public override SposobWyswietlaniaSumatora PokazSumator
        {
            get { return sposobWyswietlaniaSumatora; }
            set
            {
                if (sposobWyswietlaniaSumatora == value)
                    return;

                sposobWyswietlaniaSumatora = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => PokazSumator));
            }
        }

        /// <summary>
        /// The equality check keeps repeated assignments of the same decimal-places option from
        /// triggering redundant refreshes.
        /// </summary>
        [BaseProperty()]
        [ForAllProperty()]
        [DisplayName("Sumator - miejsca po przecinku")]
        [PropertyOrder(16)]
        [Category("2. Format i obliczenia")]
        [NotifyParentProperty(true)]
        public SumatorRodzajeMiejscPoPrzecinku SumatorMiejscaPoPrzecinku
        {
            get
            {
                return sumatorMiejscaPoPrzecinku;
            }

            set
            {
                if (sumatorMiejscaPoPrzecinku == value)
                    return;

                sumatorMiejscaPoPrzecinku = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => SumatorMiejscaPoPrzecinku));

            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so a binding sees an update only when
        /// it re-reads the value.
        /// </summary>
        [BaseProperty()]
        [NotifyParentProperty(true)]
        [DisplayName("Zmiana formatu")]
        [Category("2. Format i obliczenia")]
        [ForAllProperty()]
        [Browsable(true)]
        [PropertyOrder(9)]
        public bool CanChangeNumericFormat { get; set; }

        /// <summary>
        /// Hidden from the grid. The setter has no equality check, so assigning the same GUID again
        /// still raises PropertyChanged.
        /// </summary>
        [Browsable(false)]
        [BaseProperty()]
        public override string Guid
        {
            get
            {
                return guid;
            }

            set
            {
                guid = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => Guid));
            }
        }

        /// <summary>
        /// XmlIgnore keeps this value out of XML serialization, so it is lost after a save and load
        /// through XmlSerializer; Browsable(false) also hides it from the grid.
        /// </summary>
        [BaseProperty()]
        [Browsable(false)]
        [XmlIgnore]
        public string PoleDeklaracji { get; set; }

        /// <summary>
        /// The getter hands out the same collection instance, so callers that change it change this
        /// control's list directly. The setter swaps in a new instance without raising
        /// PropertyChanged.
        /// </summary>
        [Browsable(false)]
        [BaseProperty()]
        [XmlIgnore]
        public ObservableCollection<string> GrupyDoFiltrowania
        {
            get { return grupyDoFiltrowania; }
            set { grupyDoFiltrowania = value; }
        }

        [Category("4. Rozmiar i położenie")]
        [NotifyParentProperty(true)]
        [XmlIgnore]
        [PropertyOrder(2)]
        [DisplayName("Wysokość")]
        [BaseProperty(true)]
        public double Height
        {
            // The value lives in the proxy; with no proxy attached the getter reports 0. XmlIgnore
            // keeps it out of this object's XML, since it is not stored here.
            get
            {
                return this.KontrolkaProxyProperty != null ? KontrolkaProxyProperty.Height : 0;
            }

            set
            {
                // When KontrolkaProxyProperty is null the assignment is silently dropped and no
                // notification is raised. The comparison with Height also skips the write and the
                // event when the proxy already holds the same value.
                if (this.KontrolkaProxyProperty != null && value != Height)
                {
                    this.KontrolkaProxyProperty.Height = value;

                    OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => Height));
                }

            }
        }

        /// <summary>
        /// Overrides the base Id and places it first in "1. Ogólne". Like Guid, it raises
        /// PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        [BaseProperty()]
        [PropertyOrder(1)]
        [Category("1. Ogólne")]
        public override string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;

                OnPropertyChanged(MembersOf<Kontrolka>.GetName(() => Id));
            }
        }

        /// <summary>
        /// Auto-property with no change notification. It shares PropertyOrder 2 with Height, but
        /// the two sit in different categories, so their order does not conflict.
        /// </summary>
        [Category("1. Ogólne")]
        [PropertyOrder(2)]
        [BaseProperty()]
        [DisplayName("Nazwa")]
        public string NazwaOpisowa { get; set; }
    }
}

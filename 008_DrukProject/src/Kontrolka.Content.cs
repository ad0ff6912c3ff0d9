/*
 * Holds the content settings of a Kontrolka: its text, prompt, alignment, wrapping, scroll bars,
 * item lists and selection, and whether it is editable. Most of these keep no field of their own.
 * They read and write a slot named after the property through KontrolkaProxy.GetValue/SetValue,
 * keyed by KontrolkaProxyProperty, and fall back to a default when the read throws or returns
 * null. The rest live in fields of this class, and Focusable goes directly to
 * KontrolkaProxyProperty. A setter that changes a value calls SpecifiedUstaw to record the change,
 * sometimes without and sometimes with the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ClassExtensionProject;
using BraneTorSharedEntities;
using BraneTorSumator.Entities;
using DrukProject.Atrybuty;
using DrukProject.Converters;
using DrukProject.Entities;
using DrukProject.Kontrolki;
using DrukProject.Proxy;
using WzoryDrukowUstawienia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DrukProject.Tools;



namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        /// <summary>
        /// Row index picked in the evaluation window and exposed through EvalIndex; it starts at 0.
        /// </summary>
        private int evalIndex;
        /// <summary>
        /// Backing field of WybranaWartosc; its setter records nothing with SpecifiedUstaw.
        /// </summary>
        private object wybranaWartosc;
        /// <summary>
        /// Backing field of WyswietlajJakoPrzyciskInformacyjny; it is held here rather than in the
        /// proxy.
        /// </summary>
        private bool wyswietlajJakoPrzyciskInformacyjny;
        /// <summary>
        /// Backing field of PromptText; it is held locally and, unlike Text, carries no XmlIgnore
        /// on its property.
        /// </summary>
        private string promptText;
        #region GetSet

        /// <summary>
        /// Zaznaczenie zeby wyswietlana kontrolka pojawila sie na dole jako przycisk.
        /// Przyda sie do wyswietlania notatek, informacji praktycznych w programie
        /// </summary>
        [Category("3. Treść")]
        [DisplayName("Przycisk info")]
        [BaseProperty(false)]
        [ForAllProperty(false)]
        [PropertyOrder(15)]
        [NotifyParentProperty(true)]
        public bool WyswietlajJakoPrzyciskInformacyjny
        {
            get
            {
                return wyswietlajJakoPrzyciskInformacyjny;
            }
            set
            {
                if (wyswietlajJakoPrzyciskInformacyjny != value)
                {
                    wyswietlajJakoPrzyciskInformacyjny = value;
                    // Only a real change is recorded, so assigning the current value again leaves
                    // the change record untouched.
                    SpecifiedUstaw("WyswietlajJakoPrzyciskInformacyjny");
                }

            }
        }
           
       
        /// <summary>
        /// The value lives in the proxy under the key "HorizontalScrollBarVisibility". XmlIgnore
        /// keeps it out of XmlSerializer output, and Browsable(false) hides it from the property
        /// grid.
        /// </summary>
        [Browsable(false)]
        [DisplayName("HScrollBar")]
        [NotifyParentProperty(true)]
        [XmlIgnore()]
        [BaseProperty(true)]
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get
            {
                // Any exception from the proxy read, including one raised because no proxy is
                // available yet, is swallowed and reported as Auto.
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "HorizontalScrollBarVisibility");
                    // A slot that was never written reads as null, so an unset control reports
                    // Auto rather than failing the cast.
                    return tmp == null ? ScrollBarVisibility.Auto : (ScrollBarVisibility)tmp;
                }
                catch { return ScrollBarVisibility.Auto; }
            }
            set
            {
                // Writes are dropped while kontrolkaProxy is null, so setting this before that is
                // assigned has no effect and raises no change.
                if (kontrolkaProxy != null)
                    if (value != HorizontalScrollBarVisibility)
                    {
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "HorizontalScrollBarVisibility", value);
                        // This setter calls only the parameterless SpecifiedUstaw, whereas
                        // VerticalScrollBarVisibility passes its own name.
                        SpecifiedUstaw();
                    }
            }
        }


        /// <summary>
        /// Tekst wartosci wyswietlanej przez kontrolke
        /// </summary>
        /// <value>The text.</value>
        [XmlIgnore()]
        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [BaseProperty(true)]
        [PropertyOrder(6)]
        public override string Text
        {
            get
            {
                // A failed proxy read yields an empty string, so callers never receive null from
                // this getter.
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "Text");
                    // A stored value that is not a string is turned into text through ToString.
                    return tmp == null ? string.Empty : tmp.ToString();
                }
                catch { return string.Empty; }
            }
            set
            {
                // No change is stored or reported until kontrolkaProxy is set; comparing with the
                // getter means assigning the same text twice records nothing.
                if (kontrolkaProxy != null)
                    if (value != Text)
                    {
                        // A null value passes the comparison when the stored text is non-empty and
                        // is stored as an empty string.
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "Text", value ?? string.Empty);
                        // Both overloads run, so the change is recorded without a name and again
                        // under "Text".
                        SpecifiedUstaw();
                        SpecifiedUstaw("Text");
                    }
            }
        }

        /// <summary>
        /// Tekst wyswietlany przykontrolce wybierania wartosci
        /// </summary>
        /// <value>The text.</value>
        [NotifyParentProperty(true)]
        [BaseProperty(false)]
        [Category("3. Treść")]
        [DisplayName("Polecenie")]
        [PropertyOrder(7)]
        public string PromptText
        {
            get
            {
                return promptText;
            }
            set
            {
                // A plain reference comparison of strings, so null and an empty string count as
                // different values and switching between them is recorded.
                if (value != promptText)
                {
                    promptText = value;
                    SpecifiedUstaw();
                }
            }
        }


        [Browsable(false)]
        [XmlIgnore()]
        [NotifyParentProperty(true)]
        [BaseProperty(true)]
        public TextAlignment TextAlignment
        {
            get
            {
                // Left is the fallback, kept both when the read throws and when the slot is empty.
                var k = TextAlignment.Left;
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "TextAlignment");
                    k = tmp == null ? TextAlignment.Left : (TextAlignment)tmp;
                }
                catch { }
                return k;
            }
            set
            {
                if (kontrolkaProxy != null)
                    if (value != TextAlignment)
                    {
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "TextAlignment", value);
                        // Only the named overload is called, so this change is recorded under
                        // "TextAlignment" alone.
                        SpecifiedUstaw("TextAlignment");
                    }
            }
        }

        /// <summary>
        /// Czy kontener ktory otacza kontrolke  moze przeniesc linijke tekstu do nowej linii
        /// </summary>
        /// <value>The text wrapping.</value>
        [XmlIgnore()]
        [Category("3. Treść")]
        [NotifyParentProperty(true)]
        [DisplayName("Zawijanie tekstu")]
        [BaseProperty(true)]
        [PropertyOrder(3)] // ustawiona kolejnosc wyswietlania pol w okienku wlasciwosci
        public TextWrapping TextWrapping
        {
            get
            {
                // NoWrap is the fallback when the proxy has no value or cannot be read.
                var k = TextWrapping.NoWrap;
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "TextWrapping");
                    k = tmp == null ? TextWrapping.NoWrap : (TextWrapping)tmp;
                }
                catch { }
                return k;
            }
            set
            {
                if (kontrolkaProxy != null)
                    if (value != TextWrapping)
                    {
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "TextWrapping", value);
                        SpecifiedUstaw("TextWrapping");
                    }
            }
        }

        [XmlIgnore()]
        [DisplayName("VScrollBar")]
        [BaseProperty(true)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                // The same fallback pattern as the horizontal bar applies: a missing or unreadable
                // value means Auto.
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "VerticalScrollBarVisibility");
                    return tmp == null ? ScrollBarVisibility.Auto : (ScrollBarVisibility)tmp;
                }
                catch { return ScrollBarVisibility.Auto; }
            }
            set
            {
                if (kontrolkaProxy != null)
                    if (value != VerticalScrollBarVisibility)
                    {
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "VerticalScrollBarVisibility", value);
                        SpecifiedUstaw("VerticalScrollBarVisibility");
                    }
            }
        }

        /// <summary>
        /// Lista obiektow decymalnych
        /// </summary>
        /// <value>The items source.</value>
        [Category("2. Format i obliczenia")]
        [BaseProperty(true)]
        [NotifyParentProperty(true)]
        [XmlIgnore()]
        [PropertyEditor(typeof(DrukProject.Edytory.ItemCollectionDialogEditor))]
        public override List<Kontrolki.MyItemStringDecimal> ItemsSource
        {
            get
            {
                // Each failed read or empty slot returns a fresh empty list. Items added to that
                // list are not stored in the proxy unless the list is assigned back.
                try
                {
                    var tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "ItemsSource");
                    return tmp != null ? (List<Kontrolki.MyItemStringDecimal>)tmp : new List<Kontrolki.MyItemStringDecimal>();
                }
                catch
                {
                    return new List<Kontrolki.MyItemStringDecimal>();
                }
            }
            set
            {
                if (kontrolkaProxy != null)
                    if (value != ItemsSource)
                    {
                        // The proxy receives the list object itself, which may be null.
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "ItemsSource", value);
                        SpecifiedUstaw("ItemsSource");
                    }
            }
        }

        /// <summary>
        /// Lista obiektow  Myitem Mulittiple Choice - wielokrotnego wyboru
        /// </summary>
        [Category("2. Format i obliczenia")]
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        [PropertyEditor(typeof(DrukProject.Edytory.MultipleChoicesItemCollectionDialogEditor))]
        [ForAllProperty(false)]
        public override List<Kontrolki.MyItemMultipleChoice> MultipleChoiceItemsSource
        {
            get
            {
                // The field is returned as is; nothing here substitutes an empty list for null.
                return elementyWielokrotnegoWyboru;
            }
            set
            {
                // There is no equality check here, so every assignment, even of the same list,
                // stores the value and records the change.
                elementyWielokrotnegoWyboru = value;
                SpecifiedUstaw("MultipleChoiceItemsSource");
            }
        }


        /// <summary>
        /// Zaznaczony obiekt typu MyItemMUltipleChoice na licie
        /// </summary>
        /// <value>The items source.</value>
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override ObservableCollection<string> SelectedMultipleChoicesId
        {
            get
            {
                return zaznaczoneElementy;
            }
            set
            {
                // The handler is detached from the outgoing collection first, so edits to a
                // replaced collection no longer trigger recording or text recomputation.
                if (zaznaczoneElementy != null)
                    zaznaczoneElementy.CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionChanged);
                // Assigning the same instance again skips the record and the text rebuild but
                // still re-attaches the handler below.
                if (zaznaczoneElementy != value)
                {
                    zaznaczoneElementy = value;
                    SpecifiedUstaw("SelectedMultipleChoicesId");

                    // The displayed text is rebuilt from the newly assigned selection.
                    MultipleChoice_ComputeText();
                }
                if (zaznaczoneElementy != null)
                {
                    // Removing before adding keeps exactly one subscription. Delegates built from
                    // the same target and method compare equal, so the removal succeeds even on a
                    // re-assigned instance.
                    zaznaczoneElementy.CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionChanged);
                    zaznaczoneElementy.CollectionChanged += new NotifyCollectionChangedEventHandler(CollectionChanged);
                }
            }
        }

        /// <summary>
        /// Fires on every add, remove, replace or reset in the selected-id collection. It records
        /// the change and rebuilds the text, so in-place edits behave like assigning a new
        /// collection.
        /// </summary>
        void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SpecifiedUstaw("SelectedMultipleChoicesId");
            MultipleChoice_ComputeText();
        }


        [BaseProperty(false)]
        [Browsable(false)]
        public override SumatorResult SumatorResult
        {
            get
            {
                return wynikSumatora;
            }
            set
            {
    
                // The value is stored without calling SpecifiedUstaw, so assigning a result
                // records no change.
                wynikSumatora = value;
            }
        }



        /// <summary>
        /// Element Listy ktory został zaznaczony przez uzytkownika
        /// </summary>
        /// <value>The items source.</value>
        [BaseProperty(true)]
        [NotifyParentProperty(true)]
        [Category("3. Treść")]
        [PropertyOrder(10)]
        [XmlIgnore()]
        [Browsable(false)]
        public override object SelectedValue
        {
            get
            {
                object tmp;
                // Any proxy failure makes the selection read as null, the same as no selection.
                try
                {
                    tmp = KontrolkaProxy.GetValue(KontrolkaProxyProperty, "SelectedValue");
                }
                catch (Exception ex)
                {
                    tmp = null;
                }
                return tmp;
            }
            set
            {
                if (kontrolkaProxy != null)
                {
                    // Object != compares references. A boxed number therefore differs from the
                    // stored box even when the values match, and assigning it again is stored and
                    // recorded each time.
                    if (value != SelectedValue)
                    {
                        KontrolkaProxy.SetValue(KontrolkaProxyProperty, "SelectedValue", value);
                        // Both overloads run, recording the change without a name and again under
                        // "SelectedValue".
                        SpecifiedUstaw();
                        SpecifiedUstaw("SelectedValue");
                    }
                }
            }
        }


        /// <summary>
        /// Pole, w ktorym jest przechowywana obliczona wartosc dla tego pola . Uzywane przy xaml.
        /// Obliczana jest dla: DataGrid, ComboBox
        /// Tej samej wartosci uzywa sie w funkcji IloczynFunkcja (Iloczyn.cs) </summary>
        /// <value>The TMP.</value>
        [Category("3. Treść")]
        [BaseProperty(false)]
        [NotifyParentProperty(false)]
        [PropertyOrder(10)]
        [Browsable(false)]
        public override object WybranaWartosc
        {
            get
            {
                return wybranaWartosc;
            }
            set
            {
                // The value is kept only in this field. There is no equality check and no
                // SpecifiedUstaw call, matching NotifyParentProperty(false).
                wybranaWartosc = value;
            }
        }


        /// <summary>
        /// Numer indeksu wyklikanego w oknie ewaluacji - konieczny do wykonania funkcji RIndex
        /// </summary>
        /// <value>Index wiersza.</value>
        [BaseProperty(false)]
        [Browsable(true)]
        [Category("5. Różne")]
        [NotifyParentProperty(true)]
        public int EvalIndex
        {
            get
            {
                return evalIndex;
            }
            set
            {
                // Setting the same index again is ignored, so only real changes are recorded under
                // "EvalIndex".
                if (value != evalIndex)
                {
                    evalIndex = value;
                    SpecifiedUstaw("EvalIndex");
                }
            }
        }

        /// <summary>
        /// Zaznaczenie zeby kontrolka moze byc edytowana w programie drukuj.
        /// </summary>
        /// <value>Zaznaczenie zeby kontrolka moze byc edytowana w programie drukuj.</value>
        [Category("1. Ogólne")]
        [DisplayName("Edytowalne")]
        [XmlIgnore()]
        [BaseProperty(true)]
        [PropertyOrder(5)]
        [NotifyParentProperty(true)]
        public bool Focusable
        {
            get
            {
                // With no KontrolkaProxyProperty the control counts as editable; once it exists,
                // its own Focusable is the source.
                if (KontrolkaProxyProperty == null) return true;
                return KontrolkaProxyProperty.Focusable;
            }           
            set
            {
                // Unlike the other proxy-backed setters, this one depends on
                // KontrolkaProxyProperty rather than kontrolkaProxy. A write made before that
                // object exists is dropped.
                if (KontrolkaProxyProperty != null)
                    if (value != Focusable)
                    {
                        KontrolkaProxyProperty.Focusable = value;
                        SpecifiedUstaw("Focusable");
                    }
            }
        }
        #endregion
    }
}

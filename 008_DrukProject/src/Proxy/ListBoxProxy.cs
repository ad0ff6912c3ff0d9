/*
 * Lets property-grid code read and edit a WPF ListBox through a proxy object. Apart from the
 * stored control reference and the extra-property list, every property reads and writes the
 * wrapped control's dependency properties through GetValue/SetValue, so the control keeps the
 * values. Most setters first compare with the control's current value and only write and call
 * OnPropertyChanged when it differs, so assigning the same value again raises no notification.
 * ItemsSource copies items out on read, and on write binds the new list and sets the display and
 * value paths to the Tekst and Wartosc members.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.WpfPropertyGrid;
using System.ComponentModel;
using DrukProject.Edytory;
using DrukProject.Kontrolki;

namespace DrukProject.Proxy
{
    public class ListBoxProxy : KontrolkaProxy, IKontrolkaProxy
    {
        /// <summary>
        /// Backing field for ListaDodatkowychProperties; the constructor sets it to a one-element
        /// list.
        /// </summary>
        private List<String> ListaDodatkowychValues;
        private ListBox control;

        public override List<String> ListaDodatkowychProperties
        {
            get { return ListaDodatkowychValues; }
            set{ ListaDodatkowychValues = value; }
        }
        
        /// <summary>
        /// Every accessor below dereferences the stored control without a null check, so the
        /// control passed here must not be null.
        /// </summary>
        public ListBoxProxy(ListBox control):base()
        {
            this.control = control;
            // Names SelectedValue, which this proxy exposes below, in the extra-property list.
            this.ListaDodatkowychProperties = new List<string>() { "SelectedValue" };
        }

        [Browsable(false)]
        public ListBox Component
        {
            get { return control; }
            private set { control = value; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [NotifyParentProperty(false)]
        public string DisplayMemberPath
        {
            // ToString works on an untouched control because WPF's default DisplayMemberPath is an
            // empty string.
            get { return control.GetValue(ItemsControl.DisplayMemberPathProperty).ToString(); }
            set
            {
                // Unlike most setters here, this one writes without calling OnPropertyChanged.
                if (control.GetValue(ItemsControl.DisplayMemberPathProperty).ToString() != value)
                    control.SetValue(ItemsControl.DisplayMemberPathProperty, value);
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override bool Focusable
        {
            get { return (bool)this.control.GetValue(UIElement.FocusableProperty); }
            set
            {
                if ((bool)this.control.GetValue(UIElement.FocusableProperty) != value)
                {
                    this.control.SetValue(UIElement.FocusableProperty, value);
                    OnPropertyChanged("Focusable");
                }
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Height
        {
            get { return (double)this.control.GetValue(FrameworkElement.HeightProperty); }
            set
            {
                // WPF's default Height is NaN, and NaN != NaN is true, so assigning NaN to an
                // auto-sized control writes it again and raises the notification.
                if ((double)this.control.GetValue(FrameworkElement.HeightProperty) != value)
                {
                    this.control.SetValue(FrameworkElement.HeightProperty, value);
                    OnPropertyChanged("Height");
                }
            }
        }
        [Browsable(false)]
        [PropertyEditor(typeof(ItemCollectionDialogEditor))]
        [NotifyParentProperty(true)]
        public List<MyItemStringDecimal> ItemsSource
        {
            get
            {
                // Returns new copies, so editing the returned list or its items does not change
                // the control. The foreach cast throws if an item is not a MyItemStringDecimal.
                List<MyItemStringDecimal> itemsSource = new List<MyItemStringDecimal>();
                foreach (MyItemStringDecimal item in this.Component.Items)
                {
                    itemsSource.Add(new MyItemStringDecimal()
                    {
                        Tekst = item.Tekst,
                        Wartosc = item.Wartosc,
                        Grupa = item.Grupa
                    });
                }
                return itemsSource;
            }
            set
            {
                // WPF refuses to set ItemsSource while Items holds directly added entries, so they
                // are cleared first. When a source is already bound, Clear throws, and the empty
                // catch swallows that so the new source can replace the old one.
                try
                {
                    if (this.Component.Items.Count > 0)
                        this.Component.Items.Clear();
                }
                catch { }
                this.control.SetValue(ItemsControl.ItemsSourceProperty, value);
                // After binding, the ListBox shows each item's Tekst, and SelectedValue resolves
                // to its Wartosc.
                this.DisplayMemberPath = "Tekst";
                this.SelectedValuePath = "Wartosc";
                OnPropertyChanged("ItemsSource");
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override object ToolTip
        {
            get { return this.control.GetValue(FrameworkElement.ToolTipProperty); }
            set
            {
                // Both operands are object, so this compares references: assigning an equal but
                // distinct string still writes it and raises ToolTip.
                if (this.control.GetValue(FrameworkElement.ToolTipProperty) != value)
                {
                    this.control.SetValue(FrameworkElement.ToolTipProperty, value);
                    this.OnPropertyChanged("ToolTip");
                }
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Left
        {
            // Canvas.Left is NaN until set, so the NaN note on Height applies here as well.
            get { return (double)this.control.GetValue(Canvas.LeftProperty); }
            set
            {
                if ((double)this.control.GetValue(Canvas.LeftProperty) != value)
                {
                    this.control.SetValue(Canvas.LeftProperty, value);
                    OnPropertyChanged("Left");
                }
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public object SelectedValue
        {
            get { return this.control.GetValue(Selector.SelectedValueProperty); }
            set
            {
                // Null is treated as an empty string, and values are compared by their text. For
                // example, current null and new "" match, so nothing is written. Current decimal 5
                // and new string "5" also match, so the string is not stored. A null assignment
                // over a non-null value stores String.Empty, not null.
                object wartoscObecna = this.control.GetValue(Selector.SelectedValueProperty);
                if (wartoscObecna == null)
                    wartoscObecna = String.Empty;
                if (value == null)
                    value = String.Empty;
                if (wartoscObecna.ToString() != value.ToString())
                {
                    this.control.SetValue(Selector.SelectedValueProperty, value);
                    this.OnPropertyChanged("SelectedValue");
                }
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [NotifyParentProperty(false)]
        public string SelectedValuePath
        {
            // The default SelectedValuePath is an empty string, so ToString does not meet null on
            // a fresh control.
            get { return this.control.GetValue(Selector.SelectedValuePathProperty).ToString(); }
            set
            {
                // Like DisplayMemberPath, this writes silently, with no OnPropertyChanged call.
                if (this.control.GetValue(Selector.SelectedValuePathProperty).ToString() != value)
                    this.control.SetValue(Selector.SelectedValuePathProperty, value);
            }
        }
        /// <summary>
        /// The only property in this class marked Browsable(true). In WPF, -1 means nothing is
        /// selected.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public int SelectedIndex
        {
            get { return (int)this.control.GetValue(Selector.SelectedIndexProperty); }
            set
            {
                if ((int)this.control.GetValue(Selector.SelectedIndexProperty) != value)
                {
                    this.control.SetValue(Selector.SelectedIndexProperty, value);
                    this.OnPropertyChanged("SelectedIndex");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override int TabIndex
        {
            get { return (int)this.control.GetValue(Control.TabIndexProperty); }
            set
            {
                if ((int)this.control.GetValue(Control.TabIndexProperty) != value)
                {
                    this.control.SetValue(Control.TabIndexProperty, value);
                    this.OnPropertyChanged("TabIndex");
                }
                // This return is the setter's last statement, so it changes nothing.
                return;
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Top
        {
            // Canvas.Top starts as NaN like Left, with the same comparison behavior.
            get { return (double)this.control.GetValue(Canvas.TopProperty); }
            set
            {
                if ((double)this.control.GetValue(Canvas.TopProperty) != value)
                {
                    this.control.SetValue(Canvas.TopProperty, value);
                    OnPropertyChanged("Top");
                }
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override VerticalAlignment VerticalContentAlignment
        {
            get { return (VerticalAlignment)this.control.GetValue(Control.VerticalContentAlignmentProperty); }
            set
            {
                // Same rule as the other setters, written as an early return: an equal enum value
                // leaves the control untouched and raises nothing.
                if ((VerticalAlignment)this.control.GetValue(Control.VerticalContentAlignmentProperty) == value)
                    return;
                this.control.SetValue(Control.VerticalContentAlignmentProperty, value);
                OnPropertyChanged("VerticalContentAlignment");
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)this.control.GetValue(Control.HorizontalContentAlignmentProperty); }
            set
            {
                // Same early-return pattern as VerticalContentAlignment.
                if ((HorizontalAlignment)this.control.GetValue(Control.HorizontalContentAlignmentProperty) == value)
                    return;
                this.control.SetValue(Control.HorizontalContentAlignmentProperty, value);
                OnPropertyChanged("HorizontalContentAlignment");
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override Visibility Visibility
        {
            get { return (Visibility)this.control.GetValue(UIElement.VisibilityProperty); }
            set
            {
                // Enum comparison, so switching between Collapsed and Hidden counts as a change
                // and raises Visibility.
                if ((Visibility)this.control.GetValue(UIElement.VisibilityProperty) != value)
                {
                    this.control.SetValue(UIElement.VisibilityProperty, value);
                    OnPropertyChanged("Visibility");
                }
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Width
        {
            get { return (double)this.control.GetValue(FrameworkElement.WidthProperty); }
            set
            {
                // Width defaults to NaN, so this equality test never matches NaN, and assigning
                // NaN always writes and notifies.
                if ((double)this.control.GetValue(FrameworkElement.WidthProperty) == value)
                    return;
                this.control.SetValue(FrameworkElement.WidthProperty, value);
                OnPropertyChanged("Width");
            }
        }
    }
}

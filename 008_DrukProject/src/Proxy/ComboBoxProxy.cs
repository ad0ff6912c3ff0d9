/*
 * Wraps a WPF ComboBox and exposes its dependency properties, including the Canvas.Left and
 * Canvas.Top attached properties, as ordinary CLR properties for a property-grid editor. Each
 * getter reads straight from the wrapped control, so the control itself holds all state. Most
 * setters write only when the value differs and then call OnPropertyChanged with the property's
 * own name. DisplayMemberPath and SelectedValuePath write without notifying. ItemsSource both
 * copies items out and rewires the control's display and value paths when assigned.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using DrukProject.Kontrolki;
using DrukProject.Edytory;
using System.Windows.Controls.WpfPropertyGrid;
using System.ComponentModel;
using ObjectCopier;

namespace DrukProject.Proxy
{
    /// <summary>
    /// Every property reads and writes the ComboBox given to the constructor; the proxy keeps no
    /// copy of the values apart from the extra-property list.
    /// </summary>
    public class ComboBoxProxy : KontrolkaProxy, IKontrolkaProxy
    {
        /// <summary>
        /// Has no initializer, so it stays null until something assigns the overriding property;
        /// this class never reads it itself.
        /// </summary>
        private List<string> listaDodatkowychProperties;
        
        private System.Windows.Controls.ComboBox component;
        
        [Browsable(false)]
        public System.Windows.Controls.ComboBox Component
        {
            get { return this.component; }
            private set { this.component = value; }
        }

        /// <summary>
        /// There is no null check; with a null control, every property access below throws a
        /// NullReferenceException.
        /// </summary>
        public ComboBoxProxy(System.Windows.Controls.ComboBox control)
        {
            this.Component = control;
        }

        public override List<string> ListaDodatkowychProperties
        {
            get { return this.listaDodatkowychProperties; }
            set { this.listaDodatkowychProperties = value; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [NotifyParentProperty(false)]
        public string DisplayMemberPath
        {
            // ToString is called on the stored value, so a null path would throw here and in the
            // setter's comparison.
            get { return this.Component.GetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty).ToString(); }
            set
            {
                // Unlike most setters, this one raises no change notification, matching
                // NotifyParentProperty(false).
                if (this.Component.GetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty).ToString() != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty, value);
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override bool Focusable
        {
            get { return (bool)this.Component.GetValue(System.Windows.Controls.ComboBox.FocusableProperty); }
            set
            {
                if ((bool)this.Component.GetValue(System.Windows.Controls.ComboBox.FocusableProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.FocusableProperty, value);
                    this.OnPropertyChanged("Focusable");
                }
            }
        }
        
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override double Height
        {
            get { return (double)this.Component.GetValue(System.Windows.Controls.ComboBox.HeightProperty); }
            set
            {
                // WPF's default Height is NaN, and NaN != NaN is true, so assigning NaN over NaN
                // still writes and raises "Height"; Width, Left and Top behave the same way.
                if ((double)this.Component.GetValue(System.Windows.Controls.ComboBox.HeightProperty) != value) 
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.HeightProperty, value);
                    this.OnPropertyChanged("Height");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        [PropertyEditor(typeof(ItemCollectionDialogEditor))]
        public List<MyItemStringDecimal> ItemsSource
        {
            // Builds fresh MyItemStringDecimal objects with Tekst, Wartosc and Grupa copied, so an
            // editor changing the returned list does not touch the items the control shows. Any
            // item of another type makes the cast throw InvalidCastException.
            get 
            {
                List<MyItemStringDecimal> items = new List<MyItemStringDecimal>();

                // Items reflects ItemsSource once one is set, so this also reads items assigned
                // through the setter below.
                foreach (var item in this.Component.Items)
                {
                    items.Add( new MyItemStringDecimal(){
                        Tekst=((MyItemStringDecimal)item).Tekst, 
                        Wartosc = ((MyItemStringDecimal)item).Wartosc,
                        Grupa = ((MyItemStringDecimal)item).Grupa});
                }

                return items; 
            }
            set 
            {
                // WPF refuses to set ItemsSource while Items holds directly added entries, so they
                // are cleared first. Clear itself throws InvalidOperationException when an
                // ItemsSource is already in use; the empty catch swallows that case and lets the
                // new source replace the old one.
                try
                {
                    if (this.Component.Items.Count > 0)
                    {
                        this.Component.Items.Clear();
                    }
                }
                catch
                {
                }

                // Stores the list instance itself with no equality check, so even the same list
                // raises a notification.
                this.Component.SetValue(System.Windows.Controls.ComboBox.ItemsSourceProperty, value);

                // Set after the source so each entry displays its Tekst and SelectedValue yields
                // its Wartosc. These setters raise no notification, so the single "ItemsSource"
                // notification covers all three changes.
                this.DisplayMemberPath = "Tekst";
                this.SelectedValuePath = "Wartosc";
                this.OnPropertyChanged("ItemsSource");
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override object ToolTip
        {
            get { return this.Component.GetValue(System.Windows.Controls.ComboBox.ToolTipProperty); }
            set
            {
                // Both operands are object, so != compares references; an equal string held in a
                // different instance still counts as a change and is written again.
                if (this.Component.GetValue(System.Windows.Controls.ComboBox.ToolTipProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.ToolTipProperty, value);
                    this.OnPropertyChanged("ToolTip");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override double Left
        {
            // Canvas.Left is an attached property, so it positions the control only when its
            // parent is a Canvas.
            get { return (double)this.Component.GetValue(Canvas.LeftProperty); }
            set
            {
                if ((double)this.Component.GetValue(Canvas.LeftProperty) != value)
                {
                    this.Component.SetValue(Canvas.LeftProperty, value);
                    this.OnPropertyChanged("Left");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public object SelectedValue
        {
            get { return this.Component.GetValue(System.Windows.Controls.ComboBox.SelectedValueProperty); }
            set
            {
                // Boxed values compare by reference here. For example, assigning decimal 5 when 5
                // is already selected still writes and raises "SelectedValue", because the two
                // boxes are different objects.
                if (this.Component.GetValue(System.Windows.Controls.ComboBox.SelectedValueProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.SelectedValueProperty, value);
                    this.OnPropertyChanged("SelectedValue");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(false)]
        [ReadOnly(true)]
        public string SelectedValuePath
        {
            // This follows the same pattern as DisplayMemberPath: ToString on the stored value,
            // and a write with no notification.
            get { return this.Component.GetValue(System.Windows.Controls.ComboBox.SelectedValuePathProperty).ToString(); }
            set
            {
                if (this.Component.GetValue(System.Windows.Controls.ComboBox.SelectedValuePathProperty).ToString() != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.SelectedValuePathProperty, value);
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override int TabIndex
        {
            get { return (int)this.Component.GetValue(System.Windows.Controls.ComboBox.TabIndexProperty); }
            set
            {
                // Unboxing to int works because TabIndex is stored as an int; a value of another
                // type would throw.
                if ((int)this.Component.GetValue(System.Windows.Controls.ComboBox.TabIndexProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.TabIndexProperty, value);
                    this.OnPropertyChanged("TabIndex");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public string Text
        {
            // Like DisplayMemberPath, this calls ToString on the stored value, so a null Text
            // would throw.
            get { return this.Component.GetValue(System.Windows.Controls.ComboBox.TextProperty).ToString(); }
            set
            {
                // There is no equality check, so every assignment writes and raises "Text", even
                // when the text is unchanged.
                this.Component.SetValue(System.Windows.Controls.ComboBox.TextProperty, value);
                this.OnPropertyChanged("Text");
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override double Top
        {
            get { return (double)this.Component.GetValue(Canvas.TopProperty); }
            set
            {
                if ((double)this.Component.GetValue(Canvas.TopProperty) != value)
                {
                    this.Component.SetValue(Canvas.TopProperty, value);
                    this.OnPropertyChanged("Top");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override VerticalAlignment VerticalContentAlignment
        {
            // The getter unboxes the stored value as VerticalAlignment, the type the overridden
            // member declares.
            get { return (VerticalAlignment)this.Component.GetValue(System.Windows.Controls.ComboBox.VerticalContentAlignmentProperty); }
            set
            {
                if ((VerticalAlignment)this.Component.GetValue(System.Windows.Controls.ComboBox.VerticalContentAlignmentProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.VerticalContentAlignmentProperty, value);
                    this.OnPropertyChanged("VerticalContentAlignment");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)this.Component.GetValue(System.Windows.Controls.ComboBox.HorizontalContentAlignmentProperty); }
            set
            {
                if ((HorizontalAlignment)this.Component.GetValue(System.Windows.Controls.ComboBox.HorizontalContentAlignmentProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.HorizontalContentAlignmentProperty, value);
                    this.OnPropertyChanged("HorizontalContentAlignment");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override Visibility Visibility
        {
            // The setter compares the unboxed enum values, so assigning the current Visibility
            // raises nothing.
            get { return (Visibility)this.Component.GetValue(System.Windows.Controls.ComboBox.VisibilityProperty); }
            set
            {
                if ((Visibility)this.Component.GetValue(System.Windows.Controls.ComboBox.VisibilityProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.VisibilityProperty, value);
                    this.OnPropertyChanged("Visibility");
                }
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override double Width
        {
            get { return (double)this.Component.GetValue(System.Windows.Controls.ComboBox.WidthProperty); }
            set
            {
                // The setter compares doubles exactly, so any difference, however small, writes
                // and raises "Width".
                if ((double)this.Component.GetValue(System.Windows.Controls.ComboBox.WidthProperty) != value)
                {
                    this.Component.SetValue(System.Windows.Controls.ComboBox.WidthProperty, value);
                    this.OnPropertyChanged("Width");
                }
            }
        }

    }
}

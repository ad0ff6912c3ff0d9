/*
 * Wraps one WPF TextBox and presents a chosen set of its dependency properties as ordinary
 * properties for a property-grid style editor. No property values are stored on the proxy. Each
 * getter reads straight from the wrapped control with GetValue. Each setter first compares with
 * the control's current value and calls SetValue and the inherited OnPropertyChanged only when
 * they differ, so a no-op assignment raises no notification. Every accessor goes through
 * Component, so the constructor's control must be present before any property is read or written.
 * Two lists are kept on the proxy itself: the extra property names and the multiple-choice items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using DrukProject.Kontrolki;

namespace DrukProject.Proxy
{
    public class TextBoxProxy : KontrolkaProxy, IKontrolkaProxy
    {
        /// <summary>
        /// Backing field for the override below; holds the names filled in by the constructor, and
        /// the public setter lets callers replace the whole list.
        /// </summary>
        private List<string> listaDodatkowychProperties;
        public override List<string> ListaDodatkowychProperties
        {
            get { return listaDodatkowychProperties; }
            set { listaDodatkowychProperties = value; }
        }

        /// <summary>
        /// The single store behind every accessor; if the constructor received null, the first
        /// property access throws NullReferenceException.
        /// </summary>
        TextBox kontrolka;


        public TextBoxProxy(TextBox control)
        {
            // Names of TextBox dependency properties beyond the ones overridden here; building the
            // list does not touch the control, so its place before the assignment below does not
            // matter.
            ListaDodatkowychProperties = new List<string> 
            { 
                "Background", "BorderBrush", "BorderThickness", 
                "Cursor", "FontFamily", "FontSize", 
                "FontStyle", "FontWeight", "FontStretch", 
                "TabIndex"
            };

            kontrolka = control;
        }

        /// <summary>
        /// Hidden from property grids that honour Browsable, so the raw control is reachable from
        /// code but not offered for editing.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Controls.TextBox Component
        {
            get { return kontrolka; }
            private set { kontrolka = value; }
        }

        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Height
        {
            // An unset FrameworkElement.Height reads as NaN (auto size), so callers may get NaN
            // rather than a number.
            get { return (double) Component.GetValue(FrameworkElement.HeightProperty); }
            set 
            {
                // The guard keeps listeners from being notified when nothing changes; since NaN !=
                // NaN is true, writing NaN over an unset height still sets it and raises the
                // event.
                if ((double)Component.GetValue(FrameworkElement.HeightProperty) != value)
                {
                    Component.SetValue(FrameworkElement.HeightProperty, value);
                    OnPropertyChanged("Height");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override bool Focusable
        {
            get { return (bool) Component.GetValue(FrameworkElement.FocusableProperty); }
            set
            {
                if ((bool)Component.GetValue(FrameworkElement.FocusableProperty) != value)
                {
                    Component.SetValue(FrameworkElement.FocusableProperty, value);
                    OnPropertyChanged("Focusable");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override VerticalAlignment VerticalContentAlignment
        {
            // The content-alignment dependency property carries a VerticalAlignment value, hence
            // the cast.
            get { return (VerticalAlignment)Component.GetValue(Control.VerticalContentAlignmentProperty); }
            set
            {
                if ((VerticalAlignment)Component.GetValue(Control.VerticalContentAlignmentProperty) != value)
                {
                    Component.SetValue(Control.VerticalContentAlignmentProperty, value);
                    OnPropertyChanged("VerticalContentAlignment");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override System.Windows.HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)Component.GetValue(Control.HorizontalContentAlignmentProperty); }
            set
            {
                if ((HorizontalAlignment)Component.GetValue(Control.HorizontalContentAlignmentProperty) != value)
                {
                    Component.SetValue(Control.HorizontalContentAlignmentProperty, value);
                    OnPropertyChanged("HorizontalContentAlignment");
                }
            }
        }

        /// <summary>
        /// The grid label reads "HScrollBar", while the change notification still uses the full
        /// property name, so listeners must match on that name.
        /// </summary>
        [Browsable(false), NotifyParentProperty(true)]
        [DisplayName("HScrollBar")]
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)Component.GetValue(TextBoxBase.HorizontalScrollBarVisibilityProperty);
            }
            set
            {
                if ((ScrollBarVisibility)Component.GetValue(TextBoxBase.HorizontalScrollBarVisibilityProperty) != value)
                {
                    Component.SetValue(TextBoxBase.HorizontalScrollBarVisibilityProperty, value);
                    OnPropertyChanged("HorizontalScrollBarVisibility");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override double Left
        {
            // Canvas.Left is an attached property and is only honoured when the TextBox sits
            // inside a Canvas; unset, it reads as NaN.
            get { return (double) Component.GetValue(Canvas.LeftProperty); }
            set
            {
                // As with Height, an unset (NaN) left position never compares equal, so assigning
                // NaN again still raises a notification.
                if ((double)Component.GetValue(Canvas.LeftProperty) != value)
                {
                    Component.SetValue(Canvas.LeftProperty, value);
                    OnPropertyChanged("Left");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override object ToolTip
        {
            get { return Component.GetValue(FrameworkElement.ToolTipProperty); }
            set
            {
                // object != compares references, so an equal string held in a different instance
                // counts as a change and is written again.
                if (Component.GetValue(FrameworkElement.ToolTipProperty) != value)
                {
                    Component.SetValue(FrameworkElement.ToolTipProperty, value);
                    OnPropertyChanged("ToolTip");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override int TabIndex
        {
            // Reads the value WPF uses for keyboard tab order; the name "TabIndex" also appears in
            // the extra-properties list built by the constructor.
            get { return (int)Component.GetValue(Control.TabIndexProperty); }
            set
            {
                if ((int)Component.GetValue(Control.TabIndexProperty) != value)
                {
                    Component.SetValue(Control.TabIndexProperty, value);
                    OnPropertyChanged("TabIndex");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public int MaxLength
        {
            // In WPF a MaxLength of 0 means the text length is not limited.
            get { return (int) Component.GetValue(TextBox.MaxLengthProperty);  }
            set
            {
                if ((int) Component.GetValue(TextBox.MaxLengthProperty) != value)
                {
                    Component.SetValue(TextBox.MaxLengthProperty, value);
                    OnPropertyChanged("MaxLength");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public string Text
        {
            // Converts the stored value with ToString, so the getter returns the control's text as
            // a string.
            get { return Component.GetValue(TextBox.TextProperty).ToString(); }
            set
            {
                // value.ToString() is called before comparing, so assigning null throws
                // NullReferenceException instead of clearing the text.
                if (Component.GetValue(TextBox.TextProperty).ToString() != value.ToString())
                {
                    // The string is written to the dependency property directly, so any binding on
                    // TextProperty sees the new text.
                    Component.SetValue(TextBox.TextProperty, value.ToString());
                    OnPropertyChanged("Text");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public TextAlignment TextAlignment
        {
            get { return  (TextAlignment) Component.GetValue(TextBox.TextAlignmentProperty); }
            set
            {
                // Compares the enum values before writing, so reassigning the current alignment
                // raises no notification.
                if ((TextAlignment) Component.GetValue(TextBox.TextAlignmentProperty) != value)
                {
                    Component.SetValue(TextBox.TextAlignmentProperty, value);
                    OnPropertyChanged("TextAlignment");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public System.Windows.TextWrapping TextWrapping
        {
            get { return (TextWrapping)Component.GetValue(TextBox.TextWrappingProperty); }
            set
            {
                // Same compare-then-write pattern: only an actual change in wrapping mode reaches
                // the control and listeners.
                if ((TextWrapping)Component.GetValue(TextBox.TextWrappingProperty) != value)
                {
                    Component.SetValue(TextBox.TextWrappingProperty, value);
                    OnPropertyChanged("TextWrapping");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override double Top
        {
            get
            {
                // Reads the attached Canvas.Top value; like Left it is NaN until a position has
                // been set.
                return (double) Component.GetValue(Canvas.TopProperty);
            }
            set
            {
                // NaN never equals itself, so the first assignment of NaN over an unset top still
                // triggers SetValue and the event.
                if ((double)Component.GetValue(Canvas.TopProperty) != value)
                {
                    Component.SetValue(Canvas.TopProperty, value);
                    OnPropertyChanged("Top");
                }
            }
        }

        /// <summary>
        /// Grid label "VScrollBar"; the notification name stays VerticalScrollBarVisibility.
        /// </summary>
        [Browsable(false), NotifyParentProperty(true)]
        [DisplayName("VScrollBar")]
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)Component.GetValue(TextBoxBase.VerticalScrollBarVisibilityProperty);
            }
            set
            {
                if ((ScrollBarVisibility)Component.GetValue(TextBoxBase.VerticalScrollBarVisibilityProperty) != value)
                {
                    Component.SetValue(TextBoxBase.VerticalScrollBarVisibilityProperty, value);
                    OnPropertyChanged("VerticalScrollBarVisibility");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override System.Windows.Visibility Visibility
        {
            get { return (Visibility) Component.GetValue(FrameworkElement.VisibilityProperty); }
            set
            {
                // Compares the enum values, so setting the current visibility again raises no
                // notification.
                if ((Visibility) Component.GetValue(FrameworkElement.VisibilityProperty) != value)
                {
                    Component.SetValue(FrameworkElement.VisibilityProperty, value);
                    OnPropertyChanged("Visibility");
                }
            }
        }

        [Browsable(false), NotifyParentProperty(true)]
        public override double Width
        {
            // Like Height, an unset width reads as NaN (auto size).
            get { return (double) Component.GetValue(FrameworkElement.WidthProperty); }
            set
            {
                // A NaN width never compares equal, so repeated NaN assignments each call SetValue
                // and notify.
                if ((double)Component.GetValue(FrameworkElement.WidthProperty) != value)
                {
                    Component.SetValue(FrameworkElement.WidthProperty, value);
                    OnPropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this list lives only on the proxy and is not copied to the
        /// TextBox here.
        /// </summary>
        List<MyItemMultipleChoice> multipleChoiceItems;
        /// <summary>
        /// PropertyEditorAttribute names MultipleChoicesItemCollectionDialog as the editor a WPF
        /// property grid uses for this list.
        /// </summary>
        [Browsable(false)]
        [System.Windows.Controls.WpfPropertyGrid.PropertyEditorAttribute(typeof(DrukProject.Edytory.MultipleChoicesItemCollectionDialog))]
        [NotifyParentProperty(true)]
        public List<MyItemMultipleChoice> MultipleChoiceItemsSource
        {
            get { return multipleChoiceItems; }
            set
            {
                // Reference comparison: a list changed in place and assigned again is seen as
                // unchanged, and unlike the other setters, no OnPropertyChanged is raised in
                // either case.
                if (multipleChoiceItems != value)
                {
                    multipleChoiceItems = value;
                }
            }
        }



        
    }
}

/*
 * Exposes a WPF RadioButton through CLR properties that read and write the control's dependency
 * properties directly, so the proxy stores nothing but the wrapped control and a list. Each setter
 * first reads the current value, writes only when it differs, and then raises the change
 * notification inherited from KontrolkaProxy, so a listener sees the event only after the control
 * already holds the new value. Property browsers are told to hide every property except the list,
 * while NotifyParentProperty marks changes as relevant to a parent property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace DrukProject.Proxy
{
    public class RadioButtonProxy : KontrolkaProxy, IKontrolkaProxy
    {
        /// <summary>
        /// Starts empty for each instance because the constructor assigns a fresh list, and the
        /// public setter lets callers swap in another one.
        /// </summary>
        public override List<String> ListaDodatkowychProperties { get; set; }

        /// <summary>
        /// The passed control becomes the single backing store: every getter below queries it live,
        /// so changes made to the RadioButton elsewhere show up here without any event from this
        /// proxy.
        /// </summary>
        public RadioButtonProxy(RadioButton control)
        {
            Component = control;
            ListaDodatkowychProperties = new List<string>();
        }

        /// <summary>
        /// Set only in the constructor; every other property goes through it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RadioButton Component { get; private set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public object Content
        {
            get { return Component.GetValue(ContentControl.ContentProperty); }
            set
            {
                // The check uses object inequality, which compares references, so a boxed number
                // or a separate string equal to the current content still counts as a change and
                // is written and announced.
                if (Component.GetValue(ContentControl.ContentProperty) != value)
                {
                    Component.SetValue(ContentControl.ContentProperty, value);
                    OnPropertyChanged("Content");
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string GroupName
        {
            get
            {
                // Returns the group as text; in WPF, radio buttons that share a group name within
                // one scope are mutually exclusive.
                return Component.GetValue(RadioButton.GroupNameProperty).ToString();
            }
            set
            {
                // Both sides are compared as strings, so unlike Content, an equal name held in a
                // different string instance is not treated as a change.
                if (Component.GetValue(RadioButton.GroupNameProperty).ToString() != value.ToString())
                {
                    Component.SetValue(RadioButton.GroupNameProperty, value);
                    OnPropertyChanged("GroupName");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override bool Focusable
        {
            get
            {
                // The dependency property value comes back boxed as object, so the cast unboxes it
                // to bool before the comparison.
                return (Boolean)Component.GetValue(FrameworkElement.FocusableProperty);
            }
            set
            {
                if ((Boolean)Component.GetValue(FrameworkElement.FocusableProperty) != value)
                {
                    Component.SetValue(FrameworkElement.FocusableProperty, value);
                    OnPropertyChanged("Focusable");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override VerticalAlignment VerticalContentAlignment
        {
            get
            {
                return (VerticalAlignment)Component.GetValue(Control.VerticalContentAlignmentProperty);
            }
            set
            {
                // Enum values compare by value after unboxing, so assigning the current alignment
                // writes nothing and raises no event.
                if ((VerticalAlignment)Component.GetValue(Control.VerticalContentAlignmentProperty) != value)
                {
                    Component.SetValue(Control.VerticalContentAlignmentProperty, value);
                    OnPropertyChanged("VerticalContentAlignment");
                }
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override HorizontalAlignment HorizontalContentAlignment
        {
            get
            {
                return (HorizontalAlignment)Component.GetValue(Control.HorizontalContentAlignmentProperty);
            }
            set
            {
                // Same rule as the vertical alignment: only a different enum value reaches
                // SetValue and the notification.
                if ((HorizontalAlignment)Component.GetValue(Control.HorizontalContentAlignmentProperty) != value)
                {
                    Component.SetValue(Control.HorizontalContentAlignmentProperty, value);
                    OnPropertyChanged("HorizontalContentAlignment");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override Double Height
        {
            get
            {
                // Width and Height default to NaN for automatic sizing; because NaN never equals
                // itself, assigning NaN passes the check below every time and raises the event
                // again.
                return (Double)Component.GetValue(FrameworkElement.HeightProperty);
            }
            set
            {
                if ((Double)Component.GetValue(FrameworkElement.HeightProperty) != value)
                {
                    Component.SetValue(FrameworkElement.HeightProperty, value);
                    OnPropertyChanged("Height");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public bool IsChecked
        {
            get
            {
                // IsCheckedProperty is declared as a nullable bool, but this proxy reads and
                // writes it as a plain bool, so it never puts the button into the indeterminate
                // state.
                return (Boolean)Component.GetValue(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
            }
            set
            {
                if ((Boolean)Component.GetValue(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty) != value)
                {
                    Component.SetValue(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, value);
                    OnPropertyChanged("IsChecked");
                }
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override object ToolTip
        {
            get
            {
                // Returns whatever tooltip object is attached; as with Content, the setter
                // compares references, not contents.
                return Component.GetValue(FrameworkElement.ToolTipProperty);
            }
            set
            {
                if (Component.GetValue(FrameworkElement.ToolTipProperty) != value)
                {
                    Component.SetValue(FrameworkElement.ToolTipProperty, value);
                    OnPropertyChanged("ToolTip");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override Double Left
        {
            get
            {
                // Left and Top are Canvas attached properties: they are stored on the button
                // itself but only position it when its parent is a Canvas.
                return (Double)Component.GetValue(Canvas.LeftProperty);
            }
            set
            {
                if ((Double)Component.GetValue(Canvas.LeftProperty) != value)
                {
                    Component.SetValue(Canvas.LeftProperty, value);
                    OnPropertyChanged("Left");
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override int TabIndex
        {
            get
            {
                // Gives the button's place in keyboard tab order; the setter skips the write and
                // the event when the index is unchanged.
                return (int)Component.GetValue(Control.TabIndexProperty);
            }
            set
            {
                if ((int)Component.GetValue(Control.TabIndexProperty) != value)
                {
                    Component.SetValue(Control.TabIndexProperty, value);
                    OnPropertyChanged("TabIndex");
                }
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override Double Top
        {
            get
            {
                return (Double)Component.GetValue(Canvas.TopProperty);
            }
            set
            {
                if ((Double)Component.GetValue(Canvas.TopProperty) != value)
                {
                    Component.SetValue(Canvas.TopProperty, value);
                    OnPropertyChanged("Top");
                }
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override Visibility Visibility
        {
            get
            {
                // Collapsed removes the button from layout while Hidden keeps its space; the
                // setter announces any switch among the three states.
                return (Visibility)Component.GetValue(UIElement.VisibilityProperty);
            }
            set
            {
                if ((Visibility)Component.GetValue(UIElement.VisibilityProperty) != value)
                {
                    Component.SetValue(UIElement.VisibilityProperty, value);
                    OnPropertyChanged("Visibility");
                }
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public override Double Width
        {
            get
            {
                return (Double)Component.GetValue(FrameworkElement.WidthProperty);
            }
            set
            {
                // The same NaN rule as for Height applies: assigning NaN always counts as a
                // change.
                if ((Double)Component.GetValue(FrameworkElement.WidthProperty) != value)
                {
                    Component.SetValue(FrameworkElement.WidthProperty, value);
                    OnPropertyChanged("Width");
                }
            }
        }
    }
}

/*
 * Wraps a WPF CheckBox given to the constructor and exposes its dependency properties (content,
 * check state, size, Canvas position, tab order, content alignment, visibility, tooltip,
 * focusability) as plain properties. Each getter reads the wrapped control with GetValue and casts
 * the result. Each setter compares the new value with the current one, writes it with SetValue
 * only when they differ, and then calls the inherited OnPropertyChanged with a string fixed for
 * that property. The wrapped control is the only shared state, apart from the list of extra
 * property names.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;

namespace DrukProject.Proxy
{
    /// <summary>
    /// Most members override KontrolkaProxy members; OnPropertyChanged also comes from that base.
    /// </summary>
    public class CheckBoxProxy : KontrolkaProxy, IKontrolkaProxy
    {
        /// <summary>
        /// Every accessor goes through this field, so if the constructor receives null, any
        /// property access throws NullReferenceException.
        /// </summary>
        private CheckBox checkBox;

        /// <summary>
        /// A plain auto-property with no checks; the constructor sets its value.
        /// </summary>
        public override List<string> ListaDodatkowychProperties
        {
            get;
            set;
        }

        public CheckBoxProxy(CheckBox control)
        {
            checkBox = control;
            // Each instance gets its own new two-entry list, so changing one proxy's list leaves
            // other proxies unchanged.
            ListaDodatkowychProperties = new List<string> { "2e2f5d05570d3d2e063713251d", "UNREADABLE_2564" };
        }

        /// <summary>
        /// Browsable(false) hides the property from PropertyGrid-style browsers; every property in
        /// this class carries it.
        /// </summary>
        [Browsable(false)]
        public CheckBox Component
        {
            get => checkBox;
            // The private setter writes the same field the getter reads, replacing the wrapped
            // control.
            private set => checkBox = value;
        }

        /// <summary>
        /// NotifyParentProperty(true) asks a designer to refresh the parent property when this
        /// value changes.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public object Content
        {
            get
            {
                return checkBox.GetValue(ContentControl.ContentProperty);
            }
            set
            {
                // Both operands are typed object, so != compares references. A different string or
                // boxed instance with an equal value still counts as a change and triggers the
                // write and the notification.
                if (checkBox.GetValue(ContentControl.ContentProperty) != value)
                {
                    checkBox.SetValue(ContentControl.ContentProperty, value);
                    // The notification comes after SetValue, so handlers that read Content already
                    // see the new value.
                    OnPropertyChanged("025f19040712060025210e241c");
                }
            }
        }

        [NotifyParentProperty(notifyParent: true)]
        [Browsable(false)]
        public override bool Focusable
        {
            get
            {
                return (bool)checkBox.GetValue(UIElement.FocusableProperty);
            }
            set
            {
                // The stored value is unboxed to bool before the comparison, so equal flags skip
                // both the write and the notification.
                if ((bool)checkBox.GetValue(UIElement.FocusableProperty) != value)
                {
                    checkBox.SetValue(UIElement.FocusableProperty, value);
                    OnPropertyChanged(":302c0103");
                }
            }
        }

        [NotifyParentProperty(notifyParent: true)]
        [Browsable(false)]
        public override double Height
        {
            get
            {
                return (double)checkBox.GetValue(FrameworkElement.HeightProperty);
            }
            set
            {
                // An auto-sized Height reads as NaN, and NaN != NaN is true. Assigning NaN when
                // the height is already NaN therefore still writes and notifies. Any other equal
                // value is skipped.
                if ((double)checkBox.GetValue(FrameworkElement.HeightProperty) != value)
                {
                    checkBox.SetValue(FrameworkElement.HeightProperty, value);
                    OnPropertyChanged("3c3e");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public bool IsChecked
        {
            get
            {
                return (bool)checkBox.GetValue(ToggleButton.IsCheckedProperty);
            }
            set
            {
                // The check is on the unboxed bool, so setting true twice raises only one
                // notification.
                if ((bool)checkBox.GetValue(ToggleButton.IsCheckedProperty) != value)
                {
                    checkBox.SetValue(ToggleButton.IsCheckedProperty, value);
                    OnPropertyChanged("2f19080b000c15002a071126");
                }
            }
        }

        [NotifyParentProperty(notifyParent: true)]
        [Browsable(false)]
        public override object ToolTip
        {
            get
            {
                return checkBox.GetValue(FrameworkElement.ToolTipProperty);
            }
            set
            {
                // As with Content, this is a reference comparison between objects.
                if (checkBox.GetValue(FrameworkElement.ToolTipProperty) != value)
                {
                    checkBox.SetValue(FrameworkElement.ToolTipProperty, value);
                    OnPropertyChanged("2f0218040c001e2e401c");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public override double Left
        {
            get
            {
                // Canvas.Left is an attached property stored on the checkbox itself. It only
                // affects layout when the parent is a Canvas. If it has never been set it reads as
                // NaN, so the same NaN rule as Height applies.
                return (double)checkBox.GetValue(Canvas.LeftProperty);
            }
            set
            {
                if ((double)checkBox.GetValue(Canvas.LeftProperty) != value)
                {
                    checkBox.SetValue(Canvas.LeftProperty, value);
                    OnPropertyChanged("0829231707120d140d091214");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public override int TabIndex
        {
            get
            {
                return (int)checkBox.GetValue(Control.TabIndexProperty);
            }
            set
            {
                // Tab indexes compare as exact integers; for example, setting 3 when the value is
                // already 3 does nothing.
                if ((int)checkBox.GetValue(Control.TabIndexProperty) != value)
                {
                    checkBox.SetValue(Control.TabIndexProperty, value);
                    OnPropertyChanged("031c151708231c0600");
                }
            }
        }

        [NotifyParentProperty(notifyParent: true)]
        [Browsable(false)]
        public override double Top
        {
            get
            {
                return (double)checkBox.GetValue(Canvas.TopProperty);
            }
            set
            {
                // Canvas.Top follows the same rules as Left, including NaN when it has never been
                // set.
                if ((double)checkBox.GetValue(Canvas.TopProperty) != value)
                {
                    checkBox.SetValue(Canvas.TopProperty, value);
                    OnPropertyChanged("3d370c000e000c150d");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public override VerticalAlignment VerticalContentAlignment
        {
            get
            {
                return (VerticalAlignment)checkBox.GetValue(Control.VerticalContentAlignmentProperty);
            }
            set
            {
                // The enums compare by their underlying values, so only a real change of alignment
                // notifies.
                if ((VerticalAlignment)checkBox.GetValue(Control.VerticalContentAlignmentProperty) != value)
                {
                    checkBox.SetValue(Control.VerticalContentAlignmentProperty, value);
                    OnPropertyChanged("130c19280c181d12251f2c3f0e1a14");
                }
            }
        }

        [NotifyParentProperty(notifyParent: true)]
        [Browsable(false)]
        public override HorizontalAlignment HorizontalContentAlignment
        {
            get
            {
                return (HorizontalAlignment)checkBox.GetValue(Control.HorizontalContentAlignmentProperty);
            }
            set
            {
                // The same enum comparison as the vertical alignment applies here.
                if ((HorizontalAlignment)checkBox.GetValue(Control.HorizontalContentAlignmentProperty) != value)
                {
                    checkBox.SetValue(Control.HorizontalContentAlignmentProperty, value);
                    OnPropertyChanged("393f2321362d393029203d3a213f3c281c131b1b1211091b261518");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public override Visibility Visibility
        {
            get
            {
                return (Visibility)checkBox.GetValue(UIElement.VisibilityProperty);
            }
            set
            {
                // Hidden and Collapsed are distinct values, so switching between them counts as a
                // change and raises a notification.
                if ((Visibility)checkBox.GetValue(UIElement.VisibilityProperty) != value)
                {
                    checkBox.SetValue(UIElement.VisibilityProperty, value);
                    OnPropertyChanged("29303e2d07120d0c151d17360f1b0018112005210019");
                }
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(notifyParent: true)]
        public override double Width
        {
            get
            {
                return (double)checkBox.GetValue(FrameworkElement.WidthProperty);
            }
            set
            {
                // Width follows the same NaN rule as Height: an auto width reads as NaN, and
                // reassigning NaN always notifies.
                if ((double)checkBox.GetValue(FrameworkElement.WidthProperty) != value)
                {
                    checkBox.SetValue(FrameworkElement.WidthProperty, value);
                    OnPropertyChanged("29363e2d08230c1406190002");
                }
            }
        }
    }
}

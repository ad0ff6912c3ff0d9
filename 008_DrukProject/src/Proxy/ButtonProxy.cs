/*
 * Wraps one WPF Button so its layout, focus, alignment, visibility, tooltip and content values can
 * be read and written through plain properties instead of dependency property calls. Every getter
 * reads the live value from the wrapped Button with GetValue, so the proxy keeps no copy and
 * changes made directly on the Button show up here at once. Each setter first compares the new
 * value with the current one and returns early when they match. Otherwise it writes with SetValue
 * and then raises a change notification through the inherited OnPropertyChanged. The constructor
 * must receive the Button before any property is touched.
 */
namespace DrukProject.Proxy
{
    #region

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    ///     The button proxy.
    /// </summary>
    public class ButtonProxy : KontrolkaProxy, IKontrolkaProxy
    {
        #region Fields

        /// <summary>
        ///     The _lista dodatkowych properties.
        /// </summary>
        private List<string> _listaDodatkowychProperties;

        /// <summary>
        ///     The wrapped button.
        /// </summary>
        private Button _zWnętrzna;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ButtonProxy" /> class.
        /// </summary>
        /// <param name="control">
        ///     The control.
        /// </param>
        public ButtonProxy(Button control)
        {
            // Starts the list with the single name "Content", the one wrapped value here that is
            // not an override of a base member; it is assigned through the overriding property, so
            // the backing field is filled before the constructor ends.
            this.ListaDodatkowychProperties = new List<string> { "Content" };

            // The Button is stored without a null check; with null, every later getter or setter
            // throws a NullReferenceException at its first GetValue.
            this._zWnętrzna = control;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the lista dodatkowych properties.
        /// </summary>
        public override List<string> ListaDodatkowychProperties
        {
            get
            {
                // Returns the list object itself, so callers that add or remove names change the
                // proxy's own list.
                return this._listaDodatkowychProperties;
            }

            set
            {
                // Any list, including null, replaces the current one without validation.
                this._listaDodatkowychProperties = value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the component.
        /// </summary>
        [Browsable(false)]
        public Button Component
        {
            get
            {
                // Hands out the same Button passed to the constructor, so changes made on it
                // directly and changes made through the proxy act on one shared object.
                return this._zWnętrzna;
            }

            private set
            {
                // Replacing the Button here redirects every other property of the proxy to the new
                // instance.
                this._zWnętrzna = value;
            }
        }

        /// <summary>
        ///     Gets or sets the content.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public object Content
        {
            get
            {
                // Returns whatever object the Button holds as content, which may be a string,
                // another element or null.
                return this._zWnętrzna.GetValue(ContentControl.ContentProperty);
            }

            set
            {
                // With object operands, == compares references, so only the very same instance, or
                // null against null, counts as unchanged; an equal string held in a different
                // instance is written again and raises a notification.
                if (this._zWnętrzna.GetValue(ContentControl.ContentProperty) == value)
                {
                    return;
                }

                // Writing before notifying means listeners that read Content in their handler
                // already see the new value.
                this._zWnętrzna.SetValue(ContentControl.ContentProperty, value);
                this.OnPropertyChanged("Content");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether focusable.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override bool Focusable
        {
            get
            {
                // GetValue returns a boxed object, so the cast unboxes it back to the bool the
                // property stores.
                return (bool)this._zWnętrzna.GetValue(UIElement.FocusableProperty);
            }

            set
            {
                if ((bool)this._zWnętrzna.GetValue(UIElement.FocusableProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(UIElement.FocusableProperty, value);
                this.OnPropertyChanged("Focusable");
            }
        }

        /// <summary>
        ///     Gets or sets the height.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Height
        {
            get
            {
                // The WPF default for Height is NaN, meaning automatic sizing, and it is returned
                // as is.
                return (double)this._zWnętrzna.GetValue(FrameworkElement.HeightProperty);
            }

            set
            {
                // Because NaN never equals NaN, assigning NaN while the height is already NaN is
                // not caught here; it still writes and raises "Height".
                if ((double)this._zWnętrzna.GetValue(FrameworkElement.HeightProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(FrameworkElement.HeightProperty, value);
                this.OnPropertyChanged("Height");
            }
        }

        /// <summary>
        ///     Gets or sets the left.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Left
        {
            get
            {
                // Canvas.Left is an attached property stored on the Button; it only moves the
                // button when its parent lays it out as a Canvas, and it reads as NaN when never
                // set.
                return (double)this._zWnętrzna.GetValue(Canvas.LeftProperty);
            }

            set
            {
                // The same NaN rule as Height applies: an unset position never compares equal, so
                // assigning NaN always notifies.
                if ((double)this._zWnętrzna.GetValue(Canvas.LeftProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(Canvas.LeftProperty, value);
                this.OnPropertyChanged("Left");
            }
        }

        /// <summary>
        ///     Gets or sets the tool tip.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override object ToolTip
        {
            get
            {
                return this._zWnętrzna.GetValue(FrameworkElement.ToolTipProperty);
            }

            set
            {
                // This uses the same reference comparison as Content, so a new tooltip object with
                // the same text is treated as a change.
                if (this._zWnętrzna.GetValue(FrameworkElement.ToolTipProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(FrameworkElement.ToolTipProperty, value);
                this.OnPropertyChanged("ToolTip");
            }
        }

        /// <summary>
        ///     Gets or sets the tab index.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override int TabIndex
        {
            get
            {
                // The value is compared as int, so an equal tab index is always caught by the
                // early return.
                return (int)this._zWnętrzna.GetValue(Control.TabIndexProperty);
            }

            set
            {
                if ((int)this._zWnętrzna.GetValue(Control.TabIndexProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(Control.TabIndexProperty, value);
                this.OnPropertyChanged("TabIndex");
            }
        }

        /// <summary>
        ///     Gets or sets the top.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Top
        {
            get
            {
                // Top is the vertical counterpart of Left and follows the same Canvas and NaN
                // rules.
                return (double)this._zWnętrzna.GetValue(Canvas.TopProperty);
            }

            set
            {
                if ((double)this._zWnętrzna.GetValue(Canvas.TopProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(Canvas.TopProperty, value);
                this.OnPropertyChanged("Top");
            }
        }

        /// <summary>
        ///     Gets or sets the vertical content alignment.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override VerticalAlignment VerticalContentAlignment
        {
            get
            {
                return (VerticalAlignment)this._zWnętrzna.GetValue(Control.VerticalContentAlignmentProperty);
            }

            set
            {
                // Enum values compare by their underlying number, so reassigning the current
                // alignment returns without notifying.
                if ((VerticalAlignment)this._zWnętrzna.GetValue(Control.VerticalContentAlignmentProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(Control.VerticalContentAlignmentProperty, value);
                this.OnPropertyChanged("VerticalContentAlignment");
            }
        }

        /// <summary>
        ///     Gets or sets the horizontal content alignment.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override HorizontalAlignment HorizontalContentAlignment
        {
            get
            {
                return (HorizontalAlignment)this._zWnętrzna.GetValue(Control.HorizontalContentAlignmentProperty);
            }

            set
            {
                if ((HorizontalAlignment)this._zWnętrzna.GetValue(Control.HorizontalContentAlignmentProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(Control.HorizontalContentAlignmentProperty, value);
                this.OnPropertyChanged("HorizontalContentAlignment");
            }
        }

        /// <summary>
        ///     Gets or sets the visibility.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override Visibility Visibility
        {
            get
            {
                return (Visibility)this._zWnętrzna.GetValue(UIElement.VisibilityProperty);
            }

            set
            {
                // Visibility has three states (Visible, Hidden and Collapsed), and only an actual
                // switch among them raises "Visibility".
                if ((Visibility)this._zWnętrzna.GetValue(UIElement.VisibilityProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(UIElement.VisibilityProperty, value);
                this.OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        ///     Gets or sets the width.
        /// </summary>
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override double Width
        {
            get
            {
                return (double)this._zWnętrzna.GetValue(FrameworkElement.WidthProperty);
            }

            set
            {
                // The same NaN rule as Height applies: the default automatic width is NaN and
                // never matches, so assigning NaN always writes and notifies.
                if ((double)this._zWnętrzna.GetValue(FrameworkElement.WidthProperty) == value)
                {
                    return;
                }

                this._zWnętrzna.SetValue(FrameworkElement.WidthProperty, value);
                this.OnPropertyChanged("Width");
            }
        }

        #endregion
    }
}

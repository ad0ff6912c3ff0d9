/*
 * Supplies the property-grid side of Kontrolka: position read through a KontrolkaProxy, formatting
 * and page settings held in fields, and the ParametryKontrolki set that drives building a WPF
 * element. Attributes on each member set the grid category, order and visibility, and whether XML
 * serialization includes it. Replacing ParametryKontrolki moves the calculation-change
 * subscription, so OnZmiana follows only the current set. SpecifiedUstaw derives IsSpecified from
 * the control's kind and state. UtworzUiElementNaPodstawieParametrow maps Rodzaj to a new control
 * and copies the parameter values onto it.
 */
using DrukProject.Atrybuty;
using DrukProject.Entities;
using DrukProject.Entities.Parametry;
using DrukProject.Enums;
using DrukProject.Interfejsy;
using DrukProject.Kontrolki;
using DrukProject.Proxy;
using KonwerteryProject;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.WpfPropertyGrid;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.CompilerServices;


namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        private int numerStrony;
        private int liczbaMiejscPoPrzecinku;
        private bool pokazSumatorWDruku;
        /// <summary>
        /// Backing value for IsSpecified, recomputed by SpecifiedUstaw.
        /// </summary>
        private bool isSpecified;
        /// <summary>
        /// Hidden from the grid and left out of XML serialization; the proxy holds position values
        /// such as Left.
        /// </summary>
        [DisplayName("Inne")]
        [Category("1. Ogólne")]
        [BaseProperty(false)]
        [Browsable(false)]
        [XmlIgnore]
        [TypeConverter(typeof(MyExpandableObjectConverter))]
        public KontrolkaProxy KontrolkaProxyProperty
        {
            get { return this.kontrolkaProxy; }
            // Callback is removed before it is added, so assigning the same proxy again still
            // leaves a single subscription; assigning null skips both steps.
            private set { this.kontrolkaProxy = value; if (kontrolkaProxy != null) { kontrolkaProxy.PropertyChanged -= this.Callback; KontrolkaProxyProperty.PropertyChanged += this.Callback; } }
        }

        #region | Left |
        /// <summary>
        /// Marked BaseProperty(true), so its Readonly flag is set; the value lives on the proxy
        /// rather than in this class, and XML serialization skips it.
        /// </summary>
        [Category("4. Rozmiar i położenie"), DisplayName("Od lewej")]
        [BaseProperty(true)]
        [PropertyOrder(4)]
        [NotifyParentProperty(true)]
        [XmlIgnore]
        public double Left
        {
            // Without a proxy the position reads as 0.0.
            get { if (KontrolkaProxyProperty != null) return KontrolkaProxyProperty.Left; else return 0.0; }
            // Writes are dropped when there is no proxy or the value equals the current one, so
            // setting 10 while Left is already 10 raises no PropertyChanged.
            set { if (KontrolkaProxyProperty != null && value != this.Left) { KontrolkaProxyProperty.Left = value; OnPropertyChanged(nameof(Left)); } }
        }
        #endregion

        #region | Liczba miejsc po przecinku |
        [Category("2. Format i obliczenia"), DisplayName("Po przecinku")]
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        [PropertyOrder(6)]
        public int LiczbaMiejscPoPrzecinku
        {
            get { return this.liczbaMiejscPoPrzecinku; }
            // A change notification is raised only when the stored count actually differs.
            set { if (this.liczbaMiejscPoPrzecinku != value) { this.liczbaMiejscPoPrzecinku = value; OnPropertyChanged(nameof(Left)); } }
        }
        #endregion

        #region | Numer strony |
        /// <summary>
        /// Plain stored page number, hidden from the grid and left out of XML; setting it raises no
        /// notification.
        /// </summary>
        [BaseProperty(false)]
        [Browsable(false)]
        [NotifyParentProperty(false)]
        [XmlIgnore]
        public int NumerStrony
        {
            get { return this.numerStrony; }
            set { this.numerStrony = value; }
        }
        #endregion | Numer strony |    

        #region | Sumator w druku | 
        /// <summary>
        /// Overrides the base flag with a local field; assignments raise no change notification,
        /// and XML serialization skips the value.
        /// </summary>
        [XmlIgnore]
        [BaseProperty(false)]
        [Browsable(false)]
        [NotifyParentProperty(false)]
        public override bool PokazSumatorWDruku
        {
            get { return pokazSumatorWDruku; }
            set
            {
                pokazSumatorWDruku = value;
            }
        }
        #endregion | Sumator w druku | 

        #region | Parametry wzorcowe | 
        /// <summary>
        /// Template parameter set kept in parametryDomyslne; unlike ParametryKontrolki, assigning
        /// it subscribes to no events.
        /// </summary>
        [BaseProperty(false)]
        [Browsable(false)]
        public DrukProject.Entities.Parametry.ParametryKontrolki ParametryKontrolkiWzorcowe
        {
            get { return this.parametryDomyslne; }
            set { this.parametryDomyslne = value; }
        }
        #endregion | Parametry wzorcowe | 

        #region | Parametry | 
        [BaseProperty(false)]
        [Browsable(false)]
        [ReadOnly(true)]
        public DrukProject.Entities.Parametry.ParametryKontrolki ParametryKontrolki
        {
            get { return this.parametry; }
            set
            {
                // Detaching from the outgoing set first means a replaced parameter object no
                // longer triggers OnZmiana.
                if (this.parametry != null)
                    this.parametry.CalculationsValueChanged -= this.Parametry_CalculationsValueChanged;
                this.parametry = value;
                // Null is accepted and leaves the control with no subscription.
                if (this.parametry != null)
                    this.parametry.CalculationsValueChanged += this.Parametry_CalculationsValueChanged;
            }
        }

        /// <summary>
        /// Any ZmianaParametrow event from the current parameters is forwarded to OnZmiana.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void Parametry_CalculationsValueChanged(object sender, EventArgs e) { this.OnZmiana(); }
        #endregion | Parametry | 

        #region | Dodatkowe odpowiedzi kontrolki (IsSpecified, UtowrzUI record) |
        [Browsable(false)]
        [BaseProperty(false)]
        public Boolean IsSpecified { get { return isSpecified; } set { isSpecified = value; } }

        /// <summary>
        /// Recomputes IsSpecified after the named property has changed and reports that change.
        /// </summary>
        public void SpecifiedUstaw(string nazwaWlasciwosci)
        {
            // IsSpecified is updated before the notification, so listeners already see the new
            // value.
            SpecifiedUstaw();
            OnPropertyChanged(nazwaWlasciwosci);
        }

        /// <summary>
        /// Specyfikuje kontolki.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SpecifiedUstaw()
        {
            // Kinds with no case here, such as Button, ContentControl and Brak, keep their
            // previous IsSpecified.
            switch (this.Rodzaj)
            {
                case RodzajKontrolki.CheckBox:
                case RodzajKontrolki.RadioButton:
                    IsSpecified = IsChecked;
                    break;

                case RodzajKontrolki.TextBox:
                    // A TextBox counts as specified when its text converts to a non-empty string.
                    IsSpecified = !String.IsNullOrEmpty(Text.ToString());
                    break;

                case RodzajKontrolki.ListBox:
                case RodzajKontrolki.ComboBox:
                    {
                        // A list or combo box counts as specified as soon as any value is
                        // selected.
                        IsSpecified = SelectedValue != null;
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds a new WPF control for Rodzaj and, when ParametryKontrolki is set, copies the
        /// parameters onto it and places it on a Canvas.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIElement UtworzUiElementNaPodstawieParametrow()
        {
            UIElement ControlElement = null;

            RodzajKontrolki KontrolkiRodzaj = Rodzaj;

            switch (KontrolkiRodzaj)
            {
                // Brak, like any kind without a case, yields null.
                case RodzajKontrolki.Brak:
                    break;
                case RodzajKontrolki.ContentControl:
                    ControlElement = new ContentControl();
                    break;
                case RodzajKontrolki.TextBox:
                    ControlElement = new TextBox();
                    break;
                case RodzajKontrolki.Button:
                    ControlElement = new Button();
                    break;
                case RodzajKontrolki.ComboBox:
                    ControlElement = new ComboBox();
                    break;
                case RodzajKontrolki.ListBox:
                    ControlElement = new ListBox();
                    break;
                case RodzajKontrolki.RadioButton:
                    ControlElement = new RadioButton();
                    break;
                case RodzajKontrolki.CheckBox:
                    ControlElement = new CheckBox();
                    break;
            }

            // Returning here means no parameters are applied when no element was created.
            if (ControlElement == null)
                return ControlElement;

            // Without a parameter set, the element comes back with default size, no name and no
            // Canvas position.
            if (ParametryKontrolki != null)
            {
                // Name comes from the control's Guid and Uid from its Id, not from the parameter
                // set.
                ParametrUstaw(ControlElement, UIElementParametry.Name, Guid);

                ParametrUstaw(ControlElement, UIElementParametry.Width, ParametryKontrolki.Width);

                ParametrUstaw(ControlElement, UIElementParametry.Height, ParametryKontrolki.Height);

                ParametrUstaw(ControlElement, UIElementParametry.Uid, Id);

                ParametrUstaw(ControlElement, UIElementParametry.Visibility, ParametryKontrolki.Visibility);

                ParametrUstaw(ControlElement, UIElementParametry.TabIndex, ParametryKontrolki.TabIndex);

                ParametrUstaw(ControlElement, UIElementParametry.HorizontalContentAlignment, this.ParametryKontrolki.HorizontalContentAlignment);

                ParametrUstaw(ControlElement, UIElementParametry.VerticalContentAlignment, this.ParametryKontrolki.VerticalContentAlignment);

                ParametrUstaw(ControlElement, UIElementParametry.ToolTip, ParametryKontrolki.ToolTip);

                ParametrUstaw(ControlElement, UIElementParametry.Focusable, ParametryKontrolki.Focusable);

                ParametrUstaw(ControlElement, UIElementParametry.IsChecked, ParametryKontrolki.IsChecked);

                ParametrUstaw(ControlElement, UIElementParametry.MaxLength, ParametryKontrolki.MaxLength);

                ParametrUstaw(ControlElement, UIElementParametry.Content, ParametryKontrolki.Content);

                ParametrUstaw(ControlElement, UIElementParametry.ItemsSource, ParametryKontrolki.ItemsSource);

                // Items is given null, while the other entries take a value from the parameter
                // set.
                ParametrUstaw(ControlElement, UIElementParametry.Items, null);

                ParametrUstaw(ControlElement, UIElementParametry.SelectedValue, ParametryKontrolki.SelectedValue);

                ParametrUstaw(ControlElement, UIElementParametry.Text, ParametryKontrolki.Text);

                ParametrUstaw(ControlElement, UIElementParametry.TextWrapping, this.ParametryKontrolki.TextWrapping);

                ParametrUstaw(ControlElement, UIElementParametry.TextAlignment, this.ParametryKontrolki.TextAlignment);

                // Placement uses the parameter set's Left and Top, not the proxy-backed Left
                // property.
                Canvas.SetLeft(ControlElement, ParametryKontrolki.Left);

                Canvas.SetTop(ControlElement, ParametryKontrolki.Top);
            }


            return ControlElement;
        }
        #endregion | Dodatkowe odpowiedzi kontrolki (IsSpecified, UtowrzUI record) |
    }
}

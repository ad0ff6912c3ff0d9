namespace DrukProject.Entities.Parametry {
    using DrukProject.Kontrolki;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection; // DLA SAMOREFLEKSJI!
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Rozszerzona klasa-kontener na parametry kontrolek typowych dla tej bibliotek (kontrolek-wzorców).
    /// </summary>
    public class ParametryKontrolki
    {
        public event EventHandler CalculationsValueChanged;

        private double width;
        private double height;
        private Visibility visibility;
        private double left;
        private double top;
        private int tabIndex;
        private HorizontalAlignment horizontalContentAlignment;
        private VerticalAlignment verticalContentAlignment;
        private string toolTip;
        private bool focusable;
        private bool isChecked;
        private int maxLength;
        private string content;
        private List<MyItemStringDecimal> itemsSource;
        private string text;
        private TextWrapping textWrapping;
        private TextAlignment textAlignment;
        private object selectedValue;

        /// <summary>
        /// Szerokość * kontrolki, wybieranego przez * kontroli.
        /// </summary>
        public double Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Wysokość * kontrolki, wybieranej przez * kontroli.
        /// </summary>
        public double Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    height = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Widoczność * kontrolki, wybieranego przez * kontroli.
        /// </summary>
        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility != value)
                {
                    visibility = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Lewa boczna krawędź * kontrolki, wybieranej przez * kontroli.
        /// </summary>
        public double Left
        {
            get { return left; }
            set
            {
                // Left and Top change silently, without CalculationsValueChanged, so moving a
                // field does not trigger recalculation.
                if (left != value)
                    left = value;
            }
        }
        /// <summary>
        /// Górna krawędź * kontrolki, wybieranej przez * kontroli.
        /// </summary>
        public double Top
        {
            get { return top; }
            set
            {
                if (top != value)
                    top = value;
            }
        }

        /// <summary>
        /// Kolejność tabulatora w * kontrolki, wybieranym przez * kontroli.
        /// </summary>
        public int TabIndex
        {
            get { return tabIndex; }
            set
            {
                if (tabIndex != value)
                {
                    tabIndex = value;
                }
            }
        }
        /// <summary>
        /// Układ horyzontalny zawartości * kontrolki, wybieranej przez * kontroli.
        /// </summary>
        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return horizontalContentAlignment; }
            set
            {
                if (horizontalContentAlignment != value)
                {
                    horizontalContentAlignment = value;
                }
            }
        }
        /// <summary>
        /// Układ wertykalny zawartości * kontrolki, wybieranej przez * kontroli.
        /// </summary>
        public VerticalAlignment VerticalContentAlignment
        {
            get { return verticalContentAlignment; }
            set
            {
                if (verticalContentAlignment != value)
                {
                    verticalContentAlignment = value;
                }
            }
        }

        /// <summary>
        /// Wyświetlany tekst, gdy <* kontrolka>.IsMouseOver jest prawdziwy, wybieranej przez * kontroli.
        /// </summary>
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                // Compares through the property getter, which returns the same field, so the
                // result matches the other setters.
                if (ToolTip != value)
                {
                    toolTip = value;
                }
            }
        }

        /// <summary>
        /// Określa, czy * kontrolka, wybierana przez * kontrole, może uzyskać fokus.
        /// </summary>
        public bool Focusable
        {
            get { return focusable; }
            set
            {
                if (focusable != value)
                {
                    focusable = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Określa, czy * kontrolka jest zaznaczana/wybierana przez * kontrolę.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Maksymalny rozmiar * kontrolki, wybieranej przez * kontrole.
        /// </summary>
        public int MaxLength
        {
            get { return maxLength; }
            set
            {
                if (maxLength != value)
                {
                    maxLength = value;
                }
            }
        }

        /// <summary>
        /// Wyświetlana zawartość tekstowa * kontrolki, wybieranej przez * kontrole.
        /// </summary>
        public string Content
        {
            get { return content; }
            set
            {
                if (content != value)
                {
                    content = value;
                }
            }
        }

        /// <summary>
        /// Źródło informacji na temat wypełnienia listy [combo] * kontrolki, wybieranej przez * kontrole.
        /// </summary>
        public List<MyItemStringDecimal> ItemsSource
        {
            get { return itemsSource; }
            set
            {
                // Compares list references only; assigning a different list with the same items
                // still replaces the field.
                if (itemsSource != value)
                    itemsSource = value;
            }
        }

        /// <summary>
        /// Wartość * kontrolki, wybieranej przez * kontrolę.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Czy zawartość * kontrolki, wybieranej przez * kontrole, ma być rozwijana w kolejnych liniach/agroniach przy przekroczeniu ramki?
        /// </summary>
        public TextWrapping TextWrapping
        {
            get { return textWrapping; }
            set
            {
                if (textWrapping != value)
                {
                    textWrapping = value;
                }
            }
        }

        /// <summary>
        /// Wyrównanie tekstu * kontrolki, wybieranej przez * kontrole.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                if (textAlignment != value)
                {
                    textAlignment = value;
                }
            }
        }

        /// <summary>
        /// Wartość wybrana z rozwijanej listy [combo] * kontrolki, wybieranej przez * kontrole.
        /// </summary>
        public object SelectedValue
        {
            get { return selectedValue; }
            set
            {
                // Compares object references, so a boxed value equal to the stored one still
                // counts as a change and raises the event.
                if (selectedValue != value)
                {
                    selectedValue = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Nie rób nic... Domyślny konstruktor bezparametrowy.
        /// </summary>
        public ParametryKontrolki() { }

        /// <summary>
        /// Tworzy nowy obiekt zawierający fizyczne własności użytych kontrolek.
        /// </summary>
        /// <param name="uiElement">Kontrolka użyta w petli.
        /// </param>
        public ParametryKontrolki(UIElement uiElement) : this()
        {
            // Fills each public property of this class from the same-named property of the
            // control, so adding a public property here makes it copied too whenever the control
            // has a readable property with that name and a compatible type.
            Type type = uiElement.GetType();
            PropertyInfo pi;
            PropertyInfo[] pis = GetType().GetProperties();
            for (int i = 0; i < pis.Count<PropertyInfo>(); i++)
            {
                object value = null;
                PropertyInfo propertyInfo = pis[i];

                // Created for every property but used only for ItemsSource, where it replaces the
                // control's ItemCollection so the result no longer refers to the live control's
                // items.
                List<MyItemStringDecimal> myItems = new List<MyItemStringDecimal>();

                // Left and Top come from the Canvas attached properties rather than from the
                // control, because position on a Canvas is not a property of the element itself.
                if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.Left))
                {
                    value = Canvas.GetLeft(uiElement);
                }
                else if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.Top))
                {
                    value = Canvas.GetTop(uiElement);
                }
                else
                {
                    // ItemsSource is read from the control's Items, not from its ItemsSource, so
                    // items added directly to Items are captured as well.
                    if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.ItemsSource))
                        pi = type.GetProperty("Items");
                    else
                        pi = type.GetProperty(propertyInfo.Name);
                    if (pi != null && pi.CanRead)
                        value = pi.GetValue(uiElement, null);
                }

                if (value != null)
                {
                    if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.ItemsSource))
                    {
                        // Each item is cast to MyItemStringDecimal and copied field by field; an
                        // item of any other type makes the cast yield null and the read of Wartosc
                        // throws.
                        foreach (var item in (value as ItemCollection))
                        {
                            myItems.Add(new MyItemStringDecimal()
                            {
                                Wartosc = (item as MyItemStringDecimal).Wartosc,
                                Tekst = (item as MyItemStringDecimal).Tekst,
                                Grupa = (item as MyItemStringDecimal).Grupa
                            });
                        }
                        value = myItems;
                    }
                    else if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.SelectedValue))
                    {
                        // The selected value is cloned through JSON so that later edits to the
                        // control's object do not change this copy.
                        value = ObjectCopier.ObjectCopier.CloneJson<object>(value);
                    }
                }
                else if (propertyInfo.Name == ClassExtensionProject.MembersOf<ParametryKontrolki>.GetName(p => p.SelectedValue))
                {
                    pi = type.GetProperty("Items");
                    if (pi != null)
                    {
                        var items = pi.GetValue(uiElement, null);

                        PropertyInfo selectedPi = type.GetProperty("SelectedValue");
                        if (selectedPi != null)
                        {
                            object selected = selectedPi.GetValue(uiElement, null);
                            if (selected != null)
                            {
                                foreach (var item in (items as ItemCollection))
                                {
                                    if ((item as MyItemStringDecimal).Tekst == selected.ToString())
                                    {
                                        value = (item as MyItemStringDecimal).Wartosc;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // A null value never overwrites the field, so properties the control lacks or
                // reports as null keep their defaults.
                if (value != null && propertyInfo.PropertyType.IsInstanceOfType(value))
                {
                    // Assignment goes through the setters, so Width, Height, Visibility,
                    // Focusable, IsChecked, Text and SelectedValue raise CalculationsValueChanged
                    // during construction only if a handler is already attached, which cannot
                    // happen inside the constructor.
                    propertyInfo.SetValue(this, value, null);
                }
            }
        }

        /// <summary>
        /// Zwraca właściwości parametry jako ciąg postaci XML dostępne jako string.
        /// </summary>
        /// <returns>Ciąg postaci XML dostępne jako string zawierający właściwości z obiektu obecnej klasy.
        /// </returns>
        public string GetPropertiesAsXmlString()
        {
            // Serializes the whole object and returns only the inner XML of the root element, so
            // the caller gets the property elements without the root tag or XML declaration.
            using (StringWriter sw = new StringWriter())
            {
                new XmlSerializer(GetType()).Serialize(sw, this);
                string xmlString = sw.ToString();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);
                // The root is found by the class name; this matches only while the serialized root
                // element keeps the type name and has no namespace prefix.
                return doc.SelectSingleNode(typeof(ParametryKontrolki).Name).InnerXml;
            }
        }

        /// <summary>
        /// Klonuje parametry używając xmlIgnore.
        /// </summary>
        /// <remarks>
        /// Atrybuty nadworzedne używające  XmlIgnore nie będą wykorzystywane.
        /// </remarks>
        /// <param name="skipXmlIgnored">Czy używać XmlIgnore w parametrach.</param>
        /// <returns>skipXmlIgnored ? klon parametry używając xmlIgnore : klon wszystkie atrybuty.</returns>
        public ParametryKontrolki CloneProperties(bool skipXmlIgnored)
        {
            // The new instance starts with no event subscribers, so the clone never notifies the
            // source's listeners.
            ParametryKontrolki controlParameters = new ParametryKontrolki();
            ClonePropertiesInto(controlParameters, skipXmlIgnored);
            return controlParameters;
        }

        /// <summary>
        /// Klonuje parametry obecnej klasy do <paramref name="controlParameters"/>.
        /// </summary>
        /// <param name="controlParameters"></param>
        /// <param name="skipXmlIgnored"></param>
        public void ClonePropertiesInto(ParametryKontrolki controlParameters, bool skipXmlIgnored)
        {
            // DeclaredOnly limits the copy to properties declared in ParametryKontrolki;
            // properties added in a derived class are not copied.
            PropertyInfo[] properties = typeof(ParametryKontrolki).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance
               | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty);

            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo propertyInfo = properties[i];
                if (skipXmlIgnored)
                {
                    // With skipXmlIgnored set, properties marked XmlIgnore are left at their
                    // defaults in the target.
                    if (propertyInfo.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).Length > 0)
                        continue;
                }
                if (propertyInfo.CanWrite)
                {
                    // Values are copied by reference, so ItemsSource and SelectedValue in the
                    // clone share the same objects as the source; setters still run and may raise
                    // the target's CalculationsValueChanged.
                    propertyInfo.SetValue(controlParameters, propertyInfo.GetValue(this, null), null);
                }
            }
        }

        /// <summary>
        /// Raised only by Width, Height, Visibility, Focusable, IsChecked, Text and SelectedValue,
        /// and only when the new value differs from the stored one; position, alignment, tab order
        /// and list changes never raise it.
        /// </summary>
        private void OnValueChanged()
        {
            // The delegate is copied to a local first so a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler eh = CalculationsValueChanged;
            if (eh == null) return;
            eh(this, EventArgs.Empty);
        }
    }
}

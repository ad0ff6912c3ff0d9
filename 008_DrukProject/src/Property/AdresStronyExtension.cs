/*
 * Defines an attached string property named AdresStrony, registered with Window as owner type and
 * an empty-string default. The static Set and Get pair attach it to any Control, and the instance
 * property reads and writes the same property on an object of this class.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrukProject.Property
{
    public class AdresStronyExtension : DependencyObject
    {
        #region Property
        public static readonly DependencyProperty AdresStronyProperty =
            DependencyProperty.RegisterAttached("AdresStrony", typeof(string),
                typeof(Window), new PropertyMetadata(string.Empty));

        public string AdresStrony
        {
            get
            {
                // A null value, such as one set explicitly, comes back as an empty string, so
                // callers of this getter or GetAdresStrony never receive null.
                var value = GetValue(AdresStronyProperty);
                if (value == null)
                    return string.Empty;
                else
                    return value.ToString();
            }
            set { SetValue(AdresStronyProperty, value); }
        }

        public static void SetAdresStrony(Control element, string value)
        {
            element.SetValue(AdresStronyProperty, value);
        }

        public static string GetAdresStrony(Control element)
        {
            var value = element.GetValue(AdresStronyProperty);
            if (value == null)
                return string.Empty;
            else 
                return value.ToString();
        }
        #endregion 
    }
}

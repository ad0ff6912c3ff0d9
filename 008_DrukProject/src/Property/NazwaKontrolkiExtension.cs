using System.Windows;
using System.Windows.Controls;

namespace DrukProject.Property
{
    public class NazwaKontrolkiExtension : DependencyObject
    {
        //Register the Attached Proprty
        public static readonly DependencyProperty NazwaProperty =
            DependencyProperty.RegisterAttached("NazwaOpisowa", typeof(string),
            typeof(NazwaKontrolkiExtension), new PropertyMetadata());

        public NazwaKontrolkiExtension()
        {
        }

        /// <summary>
        /// Instance wrapper over the same property that the static accessors use.
        /// </summary>
        public string NazwaOpisowa
        {
            get { return (string)GetValue(NazwaProperty); }

            set { SetValue(NazwaProperty, value); }
        }

        //Set Attached property
        public static void SetNazwa(UIElement element, string value)
        {
            // Accepts any string; the property is registered with string as its type.
            element.SetValue(NazwaProperty, value);
        }

        //Get Attached Property
        public static string GetNazwa(UIElement element)
        {
            // Returns the value stored on the element.
            return (string)element.GetValue(NazwaProperty);
        }
    }
}

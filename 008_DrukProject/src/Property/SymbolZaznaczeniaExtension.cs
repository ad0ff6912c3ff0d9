/*
 * Attaches a SymbolZaznaczenia value to WPF controls through one attached property that defaults
 * to NIEDOTYCZY. The static Set/Get pair and the instance property all share the same property
 * key.
 */
using System.Windows;
using System.Windows.Controls;
using DrukProject.Enums;

namespace DrukProject.Property
{
    public class SymbolZaznaczeniaExtension : DependencyObject
    {
        /// <summary>
        /// Being attached, it can be set on any control, including from XAML.
        /// </summary>
        public static readonly DependencyProperty SymbolZaznaczeniaProperty =
            DependencyProperty.RegisterAttached("SymbolZaznaczenia", typeof (SymbolZaznaczenia),
                typeof (SymbolZaznaczeniaExtension), new PropertyMetadata(SymbolZaznaczenia.NIEDOTYCZY));

        public SymbolZaznaczenia SymbolZaznaczenia
        {
            get
            {
                object value = GetValue(SymbolZaznaczeniaProperty);
                // A null result becomes NIEDOTYCZY, so the enum cast never sees null.
                return value == null ?  SymbolZaznaczenia.NIEDOTYCZY : (SymbolZaznaczenia)value;
            }
            set
            {
                SetValue(SymbolZaznaczeniaProperty, value);
            }
        }
       
        public static void SetSymbolZaznaczenia(Control element, SymbolZaznaczenia value)
        {
            element.SetValue(SymbolZaznaczeniaProperty, value);
        }

        public static SymbolZaznaczenia GetSymbolZaznaczenia(Control element)
        {
            // Unset controls return the metadata default NIEDOTYCZY.
            return (SymbolZaznaczenia)element.GetValue(SymbolZaznaczeniaProperty);

        }
    }
}

/*
 * Declares an attached TypWartosci value that defaults to VOID. The static Set and Get methods tag
 * and read it on controls, and the instance property reads it on this object.
 */
using System.Windows;
using System.Windows.Controls;
using DrukProject.Enums;

namespace DrukProject.Property
{
    public class TypWartosciExtension : DependencyObject
    {
        /// <summary>
        /// Elements that were never set report VOID through the metadata default, so GetTypWartosci
        /// returns VOID instead of failing to unbox.
        /// </summary>
        public static readonly DependencyProperty TypWartosciProperty = DependencyProperty.RegisterAttached(
            "TypWartosci", typeof (TypWartosci), typeof (TypWartosciExtension),
            new PropertyMetadata(TypWartosci.VOID));

        public TypWartosci TypWartosci
        {
            get
            {
                var value = GetValue(TypWartosciProperty);
                if (null != value)
                    return (TypWartosci) value;

                return TypWartosci.VOID;
            }
            set { SetValue(TypWartosciProperty, value); }
        }

        public static void SetTypWartosci(Control element, TypWartosci value)
        {
            element.SetValue(TypWartosciProperty, value);
        }

        public static TypWartosci GetTypWartosci(Control element)
        {
            return (TypWartosci)element.GetValue(TypWartosciProperty);
        }
    }
}

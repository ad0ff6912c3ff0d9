/*
 * A Button that adds one bool dependency property, ZaznaczonaStrona, so styles, triggers and
 * bindings can read or set it.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraneTor.Kontrolki.Printing
{
    public class ButtonNumerStrony : Button
    {
        /// <summary>
        /// Defaults to false and has no change callback, so setting it only stores the value.
        /// </summary>
        public static readonly DependencyProperty ZaznaczonaStronaProperty = DependencyProperty.Register("ZaznaczonaStrona", typeof(bool), typeof(ButtonNumerStrony), new PropertyMetadata(false));

        public bool ZaznaczonaStrona
        {
            get { return (bool)GetValue(ZaznaczonaStronaProperty); }
            set { SetValue(ZaznaczonaStronaProperty, value); }
        }
    }
}

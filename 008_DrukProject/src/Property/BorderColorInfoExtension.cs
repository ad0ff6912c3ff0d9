/*
 * Defines an attached Color property named BorderColorInfo, registered with Window as owner type
 * and defaulting to Colors.Blue. The static Set and Get attach it to any Control, while the
 * instance property works on objects of this class and returns Blue when the stored value is
 * missing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrukProject.Property
{
    public class BorderColorInfoExtension : DependencyObject
    {

        #region BorderColorInfo

        public static readonly DependencyProperty BorderColorInfoProperty =
            DependencyProperty.RegisterAttached("BorderColorInfo", typeof(System.Windows.Media.Color),
            typeof(Window), new PropertyMetadata(Colors.Blue)
            );
        public Color BorderColorInfo
        {
            get 
            {
                var value = GetValue(BorderColorInfoProperty);
                if (value == null)
                    return Colors.Blue;
                if (string.IsNullOrEmpty(value.ToString()))
                    return Colors.Blue;
                return (Color)value;
            }
            set { SetValue(BorderColorInfoProperty, value); }
        }

        public static void SetBorderColorInfo(Control element, Color value)
        {
            element.SetValue(BorderColorInfoProperty, value);
        }

        public static Color GetBorderColorInfo(Control element)
        {
            // Unlike the instance getter, this applies no fallback: the cast relies on the
            // registered Color type, and the metadata default Blue is returned when nothing was
            // set.
            return (Color)element.GetValue(BorderColorInfoProperty);
        }
        #endregion
    }
}

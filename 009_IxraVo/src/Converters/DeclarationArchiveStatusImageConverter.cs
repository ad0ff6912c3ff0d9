/*
 * Picks a 16x16 image for a boolean archive flag: true gives the declaration entry icon and false
 * gives a blank icon of the same size. Any other input, and any failure while loading the image,
 * yields null. The class is also a markup extension, so XAML can use it inline as a binding
 * converter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Markup;

namespace IxraVo.Converters
{
    public class DeclarationArchiveStatusImageConverter : MarkupExtension, IValueConverter
    {
        #region IMarkupExtension

        /// <summary>
        /// Returning the instance itself lets XAML write the converter directly in a binding, with
        /// no resource declaration needed first.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion

        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                BitmapImage result = null;
                // A null or non-bool value skips both branches and returns null, so the image
                // shows nothing.
                if (value is bool)
                {
                    if((bool)value)
                        result = new BitmapImage(new Uri("../Resources/Images/Shared/DeclarationEntry_16x16.png", UriKind.Relative));
                    else
                        result = new BitmapImage(new Uri("../Resources/Images/Shared/Blank_16x16.png", UriKind.Relative));
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}

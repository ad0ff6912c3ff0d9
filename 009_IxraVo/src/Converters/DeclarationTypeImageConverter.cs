/*
 * Maps a declaration type enum value to a 16x16 draft icon, with one image for each of the
 * monthly, quarterly, yearly and summary types. Null input, types outside those four, and any
 * exception all return null. Like the archive status converter, it acts as its own markup
 * extension, so XAML can place it inline in a binding.
 */
using BazaKontrahentowProject.Enums;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Markup;

namespace IxraVo.Converters
{
    public class DeclarationTypeImageConverter : MarkupExtension, IValueConverter
    {
        #region IMarkupExtension

        /// <summary>
        /// Returning this instance lets the converter be used inline in XAML bindings.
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
                // Null is handled here because casting null to an enum would throw; the catch
                // below would otherwise be the only thing producing null.
                if (null != value)
                {
                    string path = null;
                    // A boxed value that is not a DeclarationType throws on this cast and ends up
                    // as null through the catch. For example, Kwartalna selects DraftJ_16x16.png.
                    switch ((DeclarationType)value)
                    {
                        case DeclarationType.Miesieczna: path = "../Resources/Images/Drukowanie/DraftM_16x16.png";break;
                        case DeclarationType.Kwartalna: path = "../Resources/Images/Drukowanie/DraftJ_16x16.png"; break;
                        case DeclarationType.Roczna: path = "../Resources/Images/Drukowanie/DraftR_16x16.png"; break;
                        case DeclarationType.Podsumowujaca: path = "../Resources/Images/Drukowanie/DeclarationPodsumowanie_16x16.png"; break;
                    }
                    // A value matching none of the cases leaves path null, so no bitmap is
                    // created.
                    if (!String.IsNullOrEmpty(path))
                        result = new BitmapImage(new Uri(path, UriKind.Relative));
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

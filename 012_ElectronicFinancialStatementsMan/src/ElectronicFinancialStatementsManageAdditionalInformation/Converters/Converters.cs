using DrukProject.Entities.Package;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;

namespace ElectronicFinancialStatementsManageAdditionalInformation.Converters
{
    /// <summary>
    /// IF package file has pdf extension - return Collapsed if not return Visible.
    /// </summary>
    public class AttachmentFileNameExtensionIntoNotPdfWarningVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert from one value into an another
        /// </summary>
        /// <param name="value">value to convert.(must be PackageFile)</param>
        /// <param name="targetType">ignored.</param>
        /// <param name="parameter">Requaired extenions of file.</param>
        /// <param name="culture">culture ignored.</param>
        /// <returns>Visible or Collapsed.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PackageFile packageFile = value as PackageFile;
            // Null value or null parameter hides the warning. The parameter must include the dot,
            // such as ".pdf", because Path.GetExtension returns ".pdf". The match ignores case, so
            // "Report.PDF" hides it too, while a name with no extension shows it.
            return packageFile == null || parameter == null || string.Compare(Path.GetExtension(packageFile.SourceFileName), parameter.ToString(), true) == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Convert back
        /// </summary>
        /// <param name="value">value to revert convertion</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Used for one-way display only, so nothing is converted back.
            return null;
        }
    }

    /// <summary>
    /// Convert value into watermark based on minimal length of string.
    /// </summary>
    public class DescriptionMinLengthToWatermarkTextConverter : IValueConverter
    {
        /// <summary>
        /// Convert from one value into an another
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">ignored.</param>
        /// <param name="parameter">ignored.</param>
        /// <param name="culture">ignored.</param>
        /// <returns>Should be converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int valueLength;
            // A null value throws here, because ToString is called on it. Non-numeric text and
            // zero give an empty watermark. Any other integer, negative included, shows the hint.
            if (int.TryParse(value.ToString(), out valueLength) && valueLength != 0)
            {
                return "Opis musi składać się z minimum 10 znaków.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert back
        /// </summary>
        /// <param name="value">value to revert convertion</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Used for one-way display only, so nothing is converted back.
            return null;
        }
    }
}

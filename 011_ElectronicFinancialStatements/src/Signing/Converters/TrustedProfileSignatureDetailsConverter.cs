/*
 * Turns a trusted-profile signature into a display string of the signer's names for WPF binding;
 * converting back is not supported and returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Nordazo.XmlTools.Signatures.TrustedProfile;

namespace ElectronicFinancialStatements.Signing.Converters
{
    [ValueConversion(typeof(PodpisZPTyp), typeof(string))]
	public class TrustedProfileSignatureDetailsConverter : IValueConverter
	{
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var signature = value as PodpisZPTyp;

            // Any value that is not a PodpisZPTyp, including null, shows as an empty string.
            if (signature is null)
                return string.Empty;

            var firstName = string.Empty;
            var lastName = string.Empty;
            var middleName = string.Empty;

            var dane = signature.DaneZP?.DaneZPOsobyFizycznej;
            // Missing DaneZP or natural-person data leaves all three names empty, so the result is
            // an empty string.
            if (!(dane is null))
            {
                firstName = dane.Imie;
                lastName = dane.Nazwisko?.Value;
                middleName = dane.ImieDrugie;
            }

            // The order is first, middle, last, and blank parts are dropped so no extra spaces
            // appear: first "A", middle blank and last "B" give "A B".
            return string.Join(" ", new[] {firstName, middleName, lastName}.Where(x => !string.IsNullOrWhiteSpace(x)));
        }
	}
}

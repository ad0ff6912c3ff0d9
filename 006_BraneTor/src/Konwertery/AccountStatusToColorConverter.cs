/*
 * Supplies WPF value converters that turn bound values into display values: a brush colour for an
 * account status, icons for a boolean flag and for a file-import status, a font weight from
 * comparing a value with the converter parameter, and tooltip text for a false boolean. Each
 * Convert starts from a default result and wraps its work in a try/catch, so a thrown exception
 * returns that default. Every ConvertBack returns null, so the converters only work
 * source-to-target. The two icon converters derive from MarkupExtension and return themselves, so
 * XAML can create them inline.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using BazaKontrahentowProject.Enums;

namespace BraneTor.Konwertery
{
	public class AccountStatusToColorConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Black stays the result for null and for any value that is not an AccountStatusKind.
			SolidColorBrush kolor = new SolidColorBrush(Colors.Black);
			try
			{
				if (value is AccountStatusKind)
				{
					AccountStatusKind status = (AccountStatusKind)value;
					// Only this status gives green; every other AccountStatusKind value gives red.
					if (status == AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA)
					{
						kolor = new SolidColorBrush(Colors.Green);
					}
					else
					{
						kolor = new SolidColorBrush(Colors.Red);
					}
				}
			}
			catch
			{ }
			
			return kolor;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
		#endregion
	}

	public class ActivationInfoImageConverter : MarkupExtension, IValueConverter
	{

		#region MarkupExtension Members

		/// <summary>
		/// Returning the instance lets XAML write this converter as a markup extension directly in
		/// a Converter setting, without declaring it as a resource first.
		/// </summary>
		public override object ProvideValue(System.IServiceProvider serviceProvider)
		{
			return this;
		}

		#endregion

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			System.Windows.Media.Imaging.BitmapImage bitmapImage = null;
			try
			{
				
				string uriTrue = "/GlobalResources;component/Images/Icons/Icons/ok-16.png";
				string uriFalse = "/GlobalResources;component/Images/Icons/Icons/remove-red-16.png";
				// Only a boxed true gives the ok icon; false, null and non-bool values all give
				// the remove icon.
				if (value is bool && (bool)value == true)
				{
					bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriTrue, UriKind.Relative));
				}
				else
				{
					bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriFalse, UriKind.Relative));
				}
			}
			catch
			{ }
			// Null is returned only if creating the image threw.
			return bitmapImage;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}

	public class FontWeightConverter : IValueConverter
	{

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Bold needs a non-null, non-empty value and parameter whose strings compare equal;
			// any other case keeps Normal.
			bool isBold = false;
			try
			{
				if (value != null)
				{
					if (!String.IsNullOrEmpty(value.ToString()))
					{
						if (parameter != null)
						{
							if (!String.IsNullOrEmpty(parameter.ToString()))
							{
								// String.Compare is case-sensitive here, so a value of 5 with
								// parameter "5" gives Bold, but "abc" with "ABC" gives Normal.
								if (String.Compare(value.ToString(), parameter.ToString()) == 0)
								{
									isBold = true;
								}
							}
						}
					}
				}
			}
			catch
			{ }
			
			if (isBold)
				return System.Windows.FontWeights.Bold;
			return System.Windows.FontWeights.Normal;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}

	public class FileImportStatusToImageConverter : MarkupExtension, IValueConverter
	{

		#region MarkupExtension Members
		public override object ProvideValue(System.IServiceProvider serviceProvider)
		{
		return this;
		}
		#endregion

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
		// Null stays the result for non-ImportStatus values and for statuses the switch does not
		// list.
		System.Windows.Media.Imaging.BitmapImage bitmapImage = null;

		// The success icon comes from a different resource assembly than the other two icons.
		string uriTrue = "/ImportJPK2019;component/Images/Icons/Icons/ok-16.png";
		string uriFalse = "/GlobalResources;component/Images/Icons/Icons/cancel-red-16.png";
		string uriUndefined = "/GlobalResources;component/Images/Icons/Icons/warning-16.png";
		try
		{
		if (value is BraneTor.JPK.Shared.Enums.ImportStatus)
		{
		BraneTor.JPK.Shared.Enums.ImportStatus status = (BraneTor.JPK.Shared.Enums.ImportStatus)value;
		switch (status)
		{
		// OK and IMPORTED both show the success icon, while DOCUMENT_ALREADY_EXIST gets the cancel
		// icon.
		case (BraneTor.JPK.Shared.Enums.ImportStatus.OK):
		{
		bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriTrue, UriKind.Relative));
		}
		break;
		case BraneTor.JPK.Shared.Enums.ImportStatus.DOCUMENT_ALREADY_EXIST:
		{
		bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriFalse, UriKind.Relative));
		}
		break;
		case BraneTor.JPK.Shared.Enums.ImportStatus.IMPORTED:
		{
		bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriTrue, UriKind.Relative));
		}
		break;
		// All of these failure statuses share the warning icon rather than the cancel icon.
		case BraneTor.JPK.Shared.Enums.ImportStatus.UNPACK_FAILED:
		case BraneTor.JPK.Shared.Enums.ImportStatus.WALIDATION_FAILED:
		case BraneTor.JPK.Shared.Enums.ImportStatus.WRONG_DOCUMENT_TYPE:
		case BraneTor.JPK.Shared.Enums.ImportStatus.WRONG_FILE_FORMAT:
		case BraneTor.JPK.Shared.Enums.ImportStatus.WRONG_DOCUMENT_VERSION:
		case BraneTor.JPK.Shared.Enums.ImportStatus.WRONG_APP_VERSION:
		case BraneTor.JPK.Shared.Enums.ImportStatus.DOCUMENT_NEEDS_TO_BE_UPDATED:
		case BraneTor.JPK.Shared.Enums.ImportStatus.ERROR_CHECKING_UPDATE:
		case BraneTor.JPK.Shared.Enums.ImportStatus.ERROR_IMPORT:
		{
		bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(uriUndefined, UriKind.Relative));
		}
		break;
		}
		}
		}
		catch
		{ }
		return bitmapImage;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
		return null;
		}

		#endregion
	}

	public class LicenseIsAvaibleToTooltipTextConverter : IValueConverter
	{

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null result leaves the bound element with no tooltip.
			string tooltip = null;
			try
			{
				if (value is bool)
				{
					// Only false produces text; true, null and non-bool values leave null.
					if ((bool)value == false)
					{
						tooltip = "Licencja nie została nabyta!";
					}
				}
			}
			catch
			{}
			return tooltip;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}
}

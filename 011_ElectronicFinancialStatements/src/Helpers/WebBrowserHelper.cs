/*
 * Defines a WPF attached property, FileToDisplay, that navigates a WebBrowser to a local file path
 * when set; the Get/Set accessors let XAML use it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Helpers
{
	public abstract class WebBrowserHelper
	{
		public static readonly DependencyProperty FileToDisplayProperty = DependencyProperty.RegisterAttached(
			"FileToDisplay", typeof(string), typeof(WebBrowserHelper), new PropertyMetadata(new PropertyChangedCallback(OnFilePathChanged)));

		public static string GetFileToDisplay(DependencyObject dependencyObject)
		{
			return (string)dependencyObject.GetValue(FileToDisplayProperty);
		}

		public static void SetFileToDisplay(DependencyObject dependencyObject, string fileToDisplay)
		{
			dependencyObject.SetValue(FileToDisplayProperty, fileToDisplay);
		}

		private static void OnFilePathChanged(DependencyObject o, DependencyPropertyChangedEventArgs x)
		{
			// The cast throws if the property is attached to anything other than a WebBrowser.
			var webBrowser = (WebBrowser)o;
			var file = (string)x.NewValue;

			// Navigation happens only for a non-blank path to an existing file; otherwise the
			// browser keeps its current page.
			if (!(string.IsNullOrWhiteSpace(file) || !File.Exists(file)))
			{
				// An absolute path such as C:\reports\a.xml becomes a file URI; a relative path
				// would make the Uri constructor throw.
				webBrowser.Navigate(new Uri(file));
			}
		}
	}
}

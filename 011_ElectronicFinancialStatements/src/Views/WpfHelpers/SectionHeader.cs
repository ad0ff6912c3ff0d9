using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ElectronicFinancialStatements.Views.WpfHelpers
{
    /// <summary>
    /// The heading of a section of a step: its text in bold.
    /// </summary>
    public class SectionHeader : TextBlock
    {
        public SectionHeader()
        {
            FontWeight = FontWeights.Bold;
        }
    }

    /// <summary>
    /// The label of a required field: its text after a red asterisk.
    /// </summary>
    public class RedAsteriskTextBlock : TextBlock
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Inlines.InsertBefore(Inlines.FirstInline, new Run("*") { Foreground = Brushes.Red });
        }
    }

    /// <summary>
    /// A button opening the help page NavigationUri names (a path beside the program).
    /// </summary>
    public class OpenHelpButton : Button
    {
        public static readonly DependencyProperty NavigationUriProperty =
            DependencyProperty.Register(nameof(NavigationUri), typeof(string), typeof(OpenHelpButton));

        public string NavigationUri
        {
            get { return (string)GetValue(NavigationUriProperty); }
            set { SetValue(NavigationUriProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NavigationUri ?? string.Empty);
            if (File.Exists(path))
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
        }
    }

    /// <summary>
    /// Shows its content as given; TargetControl names the element the preview belongs to.
    /// </summary>
    public class PreviewProxy : ContentControl
    {
        public static readonly DependencyProperty TargetControlProperty =
            DependencyProperty.Register(nameof(TargetControl), typeof(object), typeof(PreviewProxy));

        public object TargetControl
        {
            get { return GetValue(TargetControlProperty); }
            set { SetValue(TargetControlProperty, value); }
        }
    }

    /// <summary>
    /// The items of a context menu, given as a resource.
    /// </summary>
    public class MenuItemSource : ObservableCollection<object>
    {
    }
}

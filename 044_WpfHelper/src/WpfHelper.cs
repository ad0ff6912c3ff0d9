using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WpfHelper.HelpContentProviders;

namespace WpfHelper
{
    /// <summary>
    /// Context help: elements carry a help keyword, and F1 in any window opens the help for the
    /// keyword nearest to the focused element, through the provider given at the start.
    /// </summary>
    public class WpfHelper
    {
        public static readonly DependencyProperty HelpKeywordProperty =
            DependencyProperty.RegisterAttached("HelpKeyword", typeof(string), typeof(WpfHelper));

        /// <summary>
        /// This is static, so the provider of the latest instance made serves every window.
        /// </summary>
        private static IHelpContentProvider _helpContentProvider;

        public WpfHelper(IHelpContentProvider helpContentProvider)
        {
            _helpContentProvider = helpContentProvider;
            // A class binding on Window makes the Help command (F1) in every window reach
            // OnHelpExecuted.
            CommandManager.RegisterClassCommandBinding(typeof(Window),
                new CommandBinding(ApplicationCommands.Help, OnHelpExecuted));
        }

        public static void SetHelpKeyword(DependencyObject element, string keyword)
        {
            element?.SetValue(HelpKeywordProperty, keyword);
        }

        public static string GetHelpKeyword(DependencyObject element)
        {
            return element?.GetValue(HelpKeywordProperty) as string;
        }

        private static void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DependencyObject element = Keyboard.FocusedElement as DependencyObject ?? sender as DependencyObject;
            string keyword = null;
            // Goes up the visual tree and takes the logical parent where there is no visual one.
            // It stops at the first element with a keyword.
            while (element != null && string.IsNullOrEmpty(keyword = GetHelpKeyword(element)))
                element = (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
            // The window's own keyword is the last fallback. Without it the provider gets null.
            if (string.IsNullOrEmpty(keyword))
                keyword = GetHelpKeyword(sender as DependencyObject);
            _helpContentProvider?.ShowHelp(keyword);
            e.Handled = true;
        }
    }
}

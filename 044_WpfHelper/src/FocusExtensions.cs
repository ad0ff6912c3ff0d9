using System.Windows;
using System.Windows.Input;

namespace WpfHelper
{
    /// <summary>
    /// Keyboard focus helpers of the windows: the first focusable element of a window, or a given element.
    /// </summary>
    public static class FocusExtensions
    {
        public static void PrimeFocus(this Window window)
        {
            window.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        public static void SetFocus(this UIElement element)
        {
            element.Focus();
        }
    }
}

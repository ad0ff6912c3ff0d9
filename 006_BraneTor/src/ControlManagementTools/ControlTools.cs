using System.Windows.Controls.Primitives;

namespace BraneTor.ControlManagementTools
{
    /// <summary>
    /// Helpers for the controls of the main window's fields.
    /// </summary>
    internal static class ControlTools
    {
        /// <summary>
        /// Selects the item at <paramref name="index"/>.
        /// </summary>
        internal static void IndexSelectionChanged(Selector selector, int index)
        {
            selector.SelectedIndex = index;
        }
    }
}

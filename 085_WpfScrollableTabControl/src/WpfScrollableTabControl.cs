using System.Windows;
using System.Windows.Controls;

namespace WpfScrollableTabControl
{
    /// <summary>
    /// A tab control that can bring a tab's header into view.
    /// </summary>
    public class WpfScrollableTabControl : TabControl
    {
        /// <summary>
        /// Brings the header of <paramref name="item"/> into view, selecting it first when <paramref name="select"/> is set.
        /// </summary>
        public void ScrollToItem(object item, bool select)
        {
            if (item == null)
            {
                return;
            }
            if (select)
            {
                SelectedItem = item;
            }
            (ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement)?.BringIntoView();
        }
    }
}

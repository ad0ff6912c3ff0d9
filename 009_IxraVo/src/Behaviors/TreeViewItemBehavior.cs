/*
 * Adds an attached boolean property that makes a TreeViewItem scroll itself into view when it
 * becomes selected. The change callback subscribes a static handler to the item's Selected event
 * when the value turns true and unsubscribes it when it turns false. The handler ignores Selected
 * events that bubble up from nested items.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxraVo.Behaviors
{
    // Adds some important functionalities to TreeViewItem
    public abstract class TreeViewItemBehavior
    {
        // If set to true it brings TreeViewItem into view when selected.
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected",
                                                typeof(bool),
                                                typeof(TreeViewItemBehavior),
                                                new UIPropertyMetadata(false, OnTreeViewItemIsBroughtIntoViewWhenSelectedChanged));

        /// <summary>
        /// This getter and the setter below form the accessor pair for reading and writing the
        /// attached property from XAML or code.
        /// </summary>
        public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
        {
            return (bool)treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
        }

        public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        private static void OnTreeViewItemIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, 
                                                                               DependencyPropertyChangedEventArgs e)
        {
            TreeViewItem item = depObj as TreeViewItem;
            if (item == null)
                return;
            // A new value that is not a bool is ignored, so any existing subscription is left as
            // it is.
            if (e.NewValue is bool == false)
                return;
            // The callback runs only when the value actually changes, so each true-to-false change
            // removes the handler that the earlier false-to-true change added.
            if ((bool)e.NewValue)
                item.Selected += OnTreeViewItemSelected;
            else
                item.Selected -= OnTreeViewItemSelected;
        }

        private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            // Selected bubbles up the tree. Without this check, an ancestor item that has the
            // property set would also scroll when one of its children is selected.
            if (sender != e.OriginalSource)
                return;
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (item != null)
                item.BringIntoView();
        }
    }
}

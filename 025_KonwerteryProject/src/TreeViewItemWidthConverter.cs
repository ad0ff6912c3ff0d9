/*
 * Multi-binding converter that computes a width for a tree view item's content. It subtracts the
 * item's left offset, the horizontal offset of one element inside another, and the system vertical
 * scroll bar width from a total width. It returns 0 when the inputs do not match the expected
 * shape.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace KonwerteryProject
{
    public class TreeViewItemWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double width = 0;
            // Expects exactly four non-null values: total width and left offset (parsed from their
            // text), then two UIElements.
            if (values != null && values.Length == 4 && values[0] != null && values[1] != null && values[2] != null && values[3] != null)
            {
                double totalWidth, treeViewItemLeft;
                if (double.TryParse(values[0].ToString(), out totalWidth) && double.TryParse(values[1].ToString(), out treeViewItemLeft))
                {
                    UIElement treeView = values[2] as UIElement;
                    UIElement treeViewItem = values[3] as UIElement;
                    if (treeViewItem != null && treeView != null)
                    {
                        // The element in values[2] must lie inside the element in values[3],
                        // otherwise TransformToAncestor cannot be used and the width stays 0.
                        if (treeViewItem.IsAncestorOf(treeView))
                        {
                            var relativeTo = treeView.TransformToAncestor(treeViewItem);
                            var relativeTarget = relativeTo.Transform(new Point(0, 0));
                            // Worked example: total 300, left 20, inner X offset 38 and scroll bar
                            // width 17 give 225; the result is not clamped and can be negative.
                            width = totalWidth - treeViewItemLeft - relativeTarget.X - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
                        }
                    }
                }
            }
            return width;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

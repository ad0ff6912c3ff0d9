/*
 * Computes the width available to a tree view item. It takes the total width, subtracts the
 * indent, and subtracts the horizontal offset of a target element measured from one of its
 * ancestors. Any input that is missing, null, not numeric or not a UIElement gives 0.0 instead of
 * an exception.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace IxraVo.Converters
{
    // Converter calculating TreeViewItem width
    public class TreeViewItemWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double ret = 0.0;
            if(values != null)
            {
                // Exactly four bindings are expected, in this order: total width, indent, target
                // element, ancestor element.
                if (values.Count() == 4)
                {
                    if(values[0] != null)
                    {
                        if(values[1] != null)
                        {
                            if (values[2] != null)
                            {
                                if (values[3] != null)
                                {
                                    double totalWidth, indent;
                                    // Values are read through their text form, so any bound type
                                    // whose ToString parses as a number under the current culture
                                    // is accepted.
                                    if(!double.TryParse(values[0].ToString(), out totalWidth))
                                        return ret;
                                    if(!double.TryParse(values[1].ToString(), out indent))
                                        return ret;
                                    UIElement target = values[2] as UIElement;
                                    UIElement stop = values[3] as UIElement;
                                    if ((target != null) && (stop != null))
                                    {
                                        // TransformToAncestor throws if stop is not an ancestor of
                                        // target. This is the target's origin expressed in the
                                        // ancestor's coordinates.
                                        Point p = target.TransformToAncestor(stop).Transform(new Point(0.0, 0.0));
                                        // Example: a total width of 300, an indent of 19 and an
                                        // offset of 38 give 243. A large offset can make the
                                        // result negative.
                                        ret = totalWidth - indent - p.X;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The conversion only goes one way: converting back always gives null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

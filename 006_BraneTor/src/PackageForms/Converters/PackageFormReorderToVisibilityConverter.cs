/*
 * Decides whether a reorder control is shown from four bound flags. Convert parses each flag from
 * its text. It collapses the control when the first or fourth flag is true, or when the second and
 * third are both true, and shows it in every other case. Input that does not have exactly four
 * values, or that throws while being read, leaves the default Visible.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BraneTor.PackageForms.Converters
{
    public class PackageFormReorderToVisibilityConverter : IMultiValueConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible is the fallback for a null array, a wrong count and any exception swallowed
            // by the catch below.
            var returnVisibility = Visibility.Visible;

            try
            {
                if (values != null)
                {
                    if (values.Count() == 4)
                    {
                        bool canUseOne;
                        bool canUseTwo;
                        bool canUseAttachment;
                        bool isDispatchFormBox;

                        // A null element makes ToString throw; the empty catch absorbs it and the
                        // method returns Visible.
                        if (!bool.TryParse(values[0].ToString(), out canUseOne))
                        {
                            canUseOne = false;
                        }

                        if (!bool.TryParse(values[1].ToString(), out canUseTwo))
                        {
                            canUseTwo = false;
                        }

                        if (!bool.TryParse(values[2].ToString(), out canUseAttachment))
                        {
                            canUseAttachment = false;
                        }
                        
                        if (!bool.TryParse(values[3].ToString(), out isDispatchFormBox))
                        {
                            isDispatchFormBox = false;
                        }

                        // Example: [false, true, true, false] skips this branch and then collapses
                        // in the inner test, while [false, true, false, false] returns Visible.
                        if (canUseOne || isDispatchFormBox)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            if (canUseTwo && canUseAttachment)
                            {
                                return Visibility.Collapsed;
                            }
                            else
                            {
                                return Visibility.Visible;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return returnVisibility;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

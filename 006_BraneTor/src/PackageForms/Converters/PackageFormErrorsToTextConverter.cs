/*
 * Turns two bound flags into tooltip text about a problem with a form. Each value is read through
 * its string form, so anything whose text is not "True" or "False" counts as false. A structure
 * error takes precedence over the attachment flag. When neither flag is set, or the count is not
 * exactly two, the text is empty.
 */
using System;
using System.Linq;
using System.Windows.Data;
using BraneTor.PackageForms.Texts;

namespace BraneTor.PackageForms.Converters
{
    public class PackageFormErrorsToTextConverter : IMultiValueConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnText = string.Empty;

            if (values != null)
            {
                if (values.Count() == 2)
                {
                    bool formSchemaStructureError;
                    bool formIsAttachment;

                    if (!bool.TryParse(values[0].ToString(), out formSchemaStructureError))
                    {
                        formSchemaStructureError = false;
                    }

                    if (!bool.TryParse(values[1].ToString(), out formIsAttachment))
                    {
                        formIsAttachment = false;
                    }

                    // Example: [true, true] yields ToolTip_FormDoesntExist, and [false, true]
                    // yields ToolTip_FormIsNoLongerAttachment.
                    if (formSchemaStructureError)
                    {
                        returnText = PackageFormsTexts.ToolTip_FormDoesntExist;
                    }
                    else if (formIsAttachment)
                    {
                        returnText = PackageFormsTexts.ToolTip_FormIsNoLongerAttachment;
                    }
                    
                }
            }
            
            return returnText;
        }

        /// <summary>
        /// Conversion back is not supported and returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

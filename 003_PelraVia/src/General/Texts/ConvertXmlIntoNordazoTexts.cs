/*
 * Exposes three texts as static read-only properties, each returning the Properties.Resources
 * entry of the same name with a Text_ prefix.
 */
namespace PelraVia.General.Texts
{
    /// <summary>
    /// A class of this exact name also exists in PelraVia.Jpk.Texts, so code importing both
    /// namespaces must qualify it.
    /// </summary>
    public static class ConvertXmlIntoNordazoTexts
    {
        public static string IncorrctFileExtensionOfSourceFile 
        { 
            get
            {
                return Properties.Resources.Text_IncorrctFileExtensionOfSourceFile;
            }
        }

        public static string ErrorSummaryAfterConvertingXmlFile
        {
            get
            {
                return Properties.Resources.Text_ErrorSummaryAfterConvertingXmlFile;
            }
        }

        public static string ConversionSuccessfullyCompleted
        {
            get
            {
                return Properties.Resources.Text_ConversionSuccessfullyCompleted;
            }
        }
    }
}

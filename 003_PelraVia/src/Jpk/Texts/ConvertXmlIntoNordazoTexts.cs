
/*
 * Exposes the texts used around getting, downloading and converting JPK files as static read-only
 * properties. Each property returns one string from the project's Properties.Resources and holds
 * no state. The entry it reads is named after the property with a Text_ prefix. Nothing is cached
 * or formatted here, so every get reads the resource again and the properties can be used in any
 * order.
 */
namespace PelraVia.Jpk.Texts
{
    /// <summary>
    /// Shares its name with the class in PelraVia.General.Texts; a file using both namespaces needs
    /// the full name to pick one.
    /// </summary>
    public static class ConvertXmlIntoNordazoTexts
    {
        /// <summary>
        /// Passed through unchanged; the class adds no wording of its own, so the resource file
        /// alone decides what users read.
        /// </summary>
        public static string QuestionAboutSavingChangesBeforeStartingConversion
        {
            get
            {
                return Properties.Resources.Text_QuestionAboutSavingChangesBeforeStartingConversion;
            }
        }

        /// <summary>
        /// No placeholders are filled in here; if the resource text expects values, the caller must
        /// format it.
        /// </summary>
        public static string EmptyInputParameterForGettingJpkFileInfoMethod
        {
            get
            {
                return Properties.Resources.Text_EmptyInputParameterForGettingJpkFileInfoMethod;
            }
        }

        /// <summary>
        /// Read on each access, so a change in the resource file shows up without any edit to this
        /// class.
        /// </summary>
        public static string ConversionWindowTitle
        {
            get
            {
                return Properties.Resources.Text_ConversionWindowTitle;
            }
        }

        public static string ConversionProcessIsRunning
        {
            get
            {
                return Properties.Resources.Text_ConversionProcessIsRunning;
            }
        }

        /// <summary>
        /// Like every getter here, this one compiles only while a resource with the matching key
        /// exists.
        /// </summary>
        public static string MissingFormulaToConvertJpkXmlIntoNordazo
        {
            get
            {
                return Properties.Resources.Text_MissingFormulaToConvertJpkXmlIntoNordazo;
            }
        }

        public static string GettingInfoAboutJpkFromXmlFile
        {
            get
            {
                return Properties.Resources.Text_GettingInfoAboutJpkFromXmlFile;
            }
        }

        /// <summary>
        /// No exception details are added here; a caller that wants them shown must append them to
        /// this text itself.
        /// </summary>
        public static string ErrorWhileGettingJpkInfoFromXmlFile
        {
            get
            {
                return Properties.Resources.Text_ErrorWhileGettingJpkInfoFromXmlFile;
            }
        }

        public static string GettingInfoAboutJpkOnlineFile
        {
            get
            {
                return Properties.Resources.Text_GettingInfoAboutJpkOnlineFile;
            }
        }

        public static string ErrorWhileGettingJpkOnlineFileInformation
        {
            get
            {
                return Properties.Resources.Text_ErrorWhileGettingJpkOnlineFileInformation;
            }
        }

        public static string NoInformationAboutJpkOnlineFiles
        {
            get
            {
                return Properties.Resources.Text_NoInformationAboutJpkOnlineFiles;
            }
        }

        /// <summary>
        /// The property name is used exactly as its resource key spells it, so renaming it means
        /// renaming the key or editing this getter too.
        /// </summary>
        public static string ToManyJpkOnlineFiles
        {
            get
            {
                return Properties.Resources.Text_ToManyJpkOnlineFiles;
            }
        }

        public static string EmptyGetJpkFileInformationResponse
        {
            get
            {
                return Properties.Resources.Text_EmptyGetJpkFileInformationResponse;
            }
        }

        public static string DownloadingJpkFile
        {
            get
            {
                return Properties.Resources.Text_DownloadingJpkFile;
            }
        }

        public static string ErrorWhileDownloadingJpkFile
        {
            get
            {
                return Properties.Resources.Text_ErrorWhileDownloadingJpkFile;
            }
        }

        /// <summary>
        /// Returns the resource text only; this class itself does no checking of a file's format or
        /// version.
        /// </summary>
        public static string DownloadedJpkFileIsInOldFormat
        {
            get
            {
                return Properties.Resources.Text_DownloadedJpkFileIsInOldFormat;
            }
        }

        public static string DownloadedJpkFileNeedsApplicationInHigherVersion
        {
            get
            {
                return Properties.Resources.Text_DownloadedJpkFileNeedsApplicationInHigherVersion;
            }
        }

        /// <summary>
        /// Last of the pass-through getters; a new text follows the same pattern of a property plus
        /// a Text_ resource entry.
        /// </summary>
        public static string CannotLockFileStreamOfDownloadedJpkFile
        {
            get
            {
                return Properties.Resources.Text_CannotLockFileStreamOfDownloadedJpkFile;
            }
        }
    }
}

namespace PelraVia.Properties
{
    /// <summary>
    /// The texts of Resources.resx, read through the resource manager.
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PelraVia.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static string Text_CannotLockFileStreamOfDownloadedJpkFile { get { return ResourceManager.GetString("Text_CannotLockFileStreamOfDownloadedJpkFile"); } }
        internal static string Text_ConversionProcessIsRunning { get { return ResourceManager.GetString("Text_ConversionProcessIsRunning"); } }
        internal static string Text_ConversionSuccessfullyCompleted { get { return ResourceManager.GetString("Text_ConversionSuccessfullyCompleted"); } }
        internal static string Text_ConversionWindowTitle { get { return ResourceManager.GetString("Text_ConversionWindowTitle"); } }
        internal static string Text_DownloadedJpkFileIsInOldFormat { get { return ResourceManager.GetString("Text_DownloadedJpkFileIsInOldFormat"); } }
        internal static string Text_DownloadedJpkFileNeedsApplicationInHigherVersion { get { return ResourceManager.GetString("Text_DownloadedJpkFileNeedsApplicationInHigherVersion"); } }
        internal static string Text_DownloadingJpkFile { get { return ResourceManager.GetString("Text_DownloadingJpkFile"); } }
        internal static string Text_EmptyGetJpkFileInformationResponse { get { return ResourceManager.GetString("Text_EmptyGetJpkFileInformationResponse"); } }
        internal static string Text_EmptyInputParameterForGettingJpkFileInfoMethod { get { return ResourceManager.GetString("Text_EmptyInputParameterForGettingJpkFileInfoMethod"); } }
        internal static string Text_ErrorSummaryAfterConvertingXmlFile { get { return ResourceManager.GetString("Text_ErrorSummaryAfterConvertingXmlFile"); } }
        internal static string Text_ErrorWhileDownloadingJpkFile { get { return ResourceManager.GetString("Text_ErrorWhileDownloadingJpkFile"); } }
        internal static string Text_ErrorWhileGettingJpkInfoFromXmlFile { get { return ResourceManager.GetString("Text_ErrorWhileGettingJpkInfoFromXmlFile"); } }
        internal static string Text_ErrorWhileGettingJpkOnlineFileInformation { get { return ResourceManager.GetString("Text_ErrorWhileGettingJpkOnlineFileInformation"); } }
        internal static string Text_GettingInfoAboutJpkFromXmlFile { get { return ResourceManager.GetString("Text_GettingInfoAboutJpkFromXmlFile"); } }
        internal static string Text_GettingInfoAboutJpkOnlineFile { get { return ResourceManager.GetString("Text_GettingInfoAboutJpkOnlineFile"); } }
        internal static string Text_IncorrctFileExtensionOfSourceFile { get { return ResourceManager.GetString("Text_IncorrctFileExtensionOfSourceFile"); } }
        internal static string Text_MissingFormulaToConvertJpkXmlIntoNordazo { get { return ResourceManager.GetString("Text_MissingFormulaToConvertJpkXmlIntoNordazo"); } }
        internal static string Text_NoInformationAboutJpkOnlineFiles { get { return ResourceManager.GetString("Text_NoInformationAboutJpkOnlineFiles"); } }
        internal static string Text_QuestionAboutSavingChangesBeforeStartingConversion { get { return ResourceManager.GetString("Text_QuestionAboutSavingChangesBeforeStartingConversion"); } }
        internal static string Text_ToManyJpkOnlineFiles { get { return ResourceManager.GetString("Text_ToManyJpkOnlineFiles"); } }
    }
}

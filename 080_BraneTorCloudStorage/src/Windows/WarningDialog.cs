namespace BraneTorCloudStorage.Windows
{
    /// <summary>
    /// The cloud's warnings to the user.
    /// </summary>
    public static class WarningDialog
    {
        /// <summary>
        /// Tells the user that the cloud storage limit was reached, with the upload's message.
        /// </summary>
        public static void ShowCloudLimitReachedWarning(string message)
        {
            WPFMessages.Warning.Show(message, System.Windows.Application.Current?.MainWindow);
        }
    }
}

using System.Diagnostics;

namespace BraneTor
{
    /// <summary>
    /// Opens web pages outside the program.
    /// </summary>
    public static class WebNavigationHelper
    {
        /// <summary>
        /// Opens the address in the system's default browser.
        /// </summary>
        public static void OpenWebPage(string address)
        {
            Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
        }
    }
}

using System.Runtime.CompilerServices;

namespace DostawcaDrukowProject.Helpers
{
    /// <summary>
    /// Shows an error over the program's main window. A method of its own: its callers also run where there is no WPF
    /// (the tests under Mono) until an error has to be shown.
    /// </summary>
    internal static class ErrorWindow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(string message, string details)
        {
            WPFMessages.Error.Show(message, details, System.Windows.Application.Current.MainWindow);
        }
    }
}

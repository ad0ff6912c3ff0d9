using System.Runtime.CompilerServices;

namespace BazaKontrahentowProject
{
    /// <summary>
    /// Pokazuje błąd w oknie nad oknem głównym programu. Osobna metoda: wołający działa także tam, gdzie nie ma WPF
    /// (testy pod Mono), dopóki nie musi pokazać błędu.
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

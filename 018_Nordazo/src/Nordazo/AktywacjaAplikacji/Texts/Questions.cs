/*
 * Returns fixed Polish confirmation prompts from static properties; each getter returns the same
 * literal every time, with nothing read from resources.
 */
namespace Nordazo.AktywacjaAplikacji.Texts
{
    public static class Questions
    {
        public static string PytanieZwalnianieLicencji
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Asks whether the user really wants to release the license.
                return "Czy na pewno chcesz zwolnić licencję?";
            }
        }

        public static string PytanieUsunDaneAktywacyjneMimoBledu
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Asks whether to remove activation data from the computer despite an error.
                return "Czy chcesz usunąć dane aktywacyjne z komputera mimo błędu?";
            }
        }
    }
}

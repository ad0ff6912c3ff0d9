using System;
using System.Runtime.CompilerServices;
using System.Windows;
using ExceptionExtensionProject;
using WPFMessages;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Shows the encryption errors of the settings. Kept apart from the properties, so that
    /// their code runs where no window can be opened (tests under Mono).
    /// </summary>
    internal static class Komunikaty
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Blad(string tresc, Exception blad)
        {
            Error.Show(tresc, blad.ErrorInfo(), Application.Current.MainWindow);
        }
    }
}

namespace Nordazo.AktywacjaAplikacji
{
    using System;
    using System.Windows;
    using WPFMessages.Enums;

    /// <summary>
    /// Messages of the licence code, shown over the program's main window. Where WPF is absent
    /// (PresentationFramework cannot be loaded, as under Mono), nothing can be shown: a message is
    /// skipped and a question is answered "no". The WPF calls sit in Okno, so that the callers
    /// compile to code that runs without WPF.
    /// </summary>
    internal static class Komunikaty
    {
        private static readonly bool JestWpf = Type.GetType("System.Windows.Application, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", false) != null;

        internal static void Blad(string tresc)
        {
            if (JestWpf) Okno.Blad(tresc);
        }

        internal static void Blad(string tresc, string szczegoly)
        {
            if (JestWpf) Okno.Blad(tresc, szczegoly);
        }

        internal static void Informacja(string tresc)
        {
            if (JestWpf) Okno.Informacja(tresc);
        }

        internal static bool PytanieTak(string tresc)
        {
            return JestWpf && Okno.PytanieTak(tresc);
        }

        private static class Okno
        {
            internal static void Blad(string tresc) => WPFMessages.Error.Show(tresc, Application.Current.MainWindow);

            internal static void Blad(string tresc, string szczegoly) => WPFMessages.Error.Show(tresc, szczegoly, Application.Current.MainWindow);

            internal static void Informacja(string tresc) => WPFMessages.Information.Show(tresc, Application.Current.MainWindow);

            internal static bool PytanieTak(string tresc) => WPFMessages.Question.Show(tresc, Application.Current.MainWindow).ResponseEnum == ResponseEnum.Yes;
        }
    }
}

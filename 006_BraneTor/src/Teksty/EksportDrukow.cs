namespace BraneTor.Teksty
{
    /// <summary>
    /// Texts of the forms export (their resource class; the texts follow the names).
    /// </summary>
    internal static class EksportDrukow
    {
        internal static string Eksport_Zostal_Zakonczony { get { return "Eksport został zakończony."; } }
        internal static string Trwa_eksport_wydruków_do_formatu { get { return "Trwa eksport wydruków do formatu {0}."; } }
    }

    /// <summary>
    /// Error texts of the forms export (their resource class; the texts follow the names).
    /// </summary>
    internal static class EksportDrukowBledy
    {
        internal static string Błąd_ogólny { get { return "Błąd ogólny."; } }
        internal static string Nie_udalo_się_utworzyć_tymczasowego_pliku_XPS { get { return "Nie udało się utworzyć tymczasowego pliku XPS."; } }
        internal static string Niezdefiniowany_rodzaj_eksportu { get { return "Niezdefiniowany rodzaj eksportu: {0}."; } }
        internal static string Ścieżka_docelowa_nie_może_być_pusta { get { return "Ścieżka docelowa nie może być pusta."; } }
    }
}

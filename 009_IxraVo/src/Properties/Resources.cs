namespace IxraVo.Properties
{
    /// <summary>
    /// The module's texts for the UPO export and the UPO import (Klasy/Eksport), the package opening, the export and the signing window.
    /// </summary>
    internal class Resources
    {
        internal static string BladOgolny => "Wystąpił nieoczekiwany błąd.";
        internal static string EksportTrwaPoczekajNaZakonczenie => "Eksport trwa, poczekaj na jego zakończenie.";
        internal static string EksportZostalZakonczony => "Eksport został zakończony.";
        internal static string NieUdaloSiePrzygotowacDoEksportu => "Nie udało się przygotować dokumentu do eksportu.";
        internal static string NieUdaloSiePrzygotowacTymczasowychPlikowPdf => "Nie udało się przygotować tymczasowych plików PDF.";
        internal static string NieUdaloSieUtworzycTymczasowegoPlikuXps => "Nie udało się utworzyć tymczasowego pliku XPS.";
        /// <summary>
        /// Format string: the caller fills {0} through string.Format, otherwise the braces show up
        /// literally in the message.
        /// </summary>
        internal static string NiezdefiniowanyRodzajEksportu => "Niezdefiniowany rodzaj eksportu: {0}.";
        internal static string SciezkaDocelowaNieMozeBycPusta => "Ścieżka docelowa nie może być pusta.";
        internal static string TrwaEksport => "Trwa eksport...";
        internal static string ADSO_Error => "Wystąpił błąd.";
        internal static string ADSO_UnableToLoadUPO => "Nie udało się wczytać UPO.";
        internal static string APSD_ErrorInUpoDocument => "Błąd w dokumencie UPO.";
        internal static string APSD_NoUpoInUpoPath => "Brak pliku UPO we wskazanej lokalizacji.";
        internal static string APSD_NoUpoPattern => "Brak wzoru UPO dla tej wersji schematu.";
        internal static string MinAppVersionIsTooLowRequiredDownloadDataAgain => "Wersja programu jest zbyt niska dla tych danych, pobierz dane ponownie.";
        internal static string TheCurrentWorkingDirectoryWillBeDeleted => "Bieżący katalog roboczy zostanie usunięty.";
        internal static string EksportNieUdalo => "Eksport nie powiódł się.";
        internal static string Error => "Błąd.";
        internal static string ErrorNavigatePageInConnection => "Nie udało się wyświetlić strony.";
        /// <summary>
        /// Ends on the last word with no space or colon, so whoever appends the path supplies the
        /// separator.
        /// </summary>
        internal static string UnableToStartBrowserWithPath => "Nie udało się otworzyć przeglądarki ze ścieżką";
    }
}

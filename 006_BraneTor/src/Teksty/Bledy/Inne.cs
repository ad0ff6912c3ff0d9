namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// General error texts of the program (start, opening and saving forms, field checks).
    /// </summary>
    public static class Inne
    {
        public static string BladAplikacji { get { return "Wystąpił nieoczekiwany błąd aplikacji."; } }
        /// <summary>
        /// An expression-bodied getter, which behaves like the others: it returns the same literal
        /// on every read.
        /// </summary>
        public static string BladBrakPodsumowaniaDokumentu => "Nie udało się odczytać danych dokumentu z formularza.";
        public static string BladKonwertowanieSlownika { get { return "Wystąpił błąd podczas konwertowania danych słownikowych kontrahenta."; } }
        public static string DictionariesUpdateError { get { return "Wystąpił błąd podczas aktualizacji słowników."; } }
        public static string BladDrukNieZostalZapisany { get { return "Druk nie został zapisany."; } }
        public static string BladOtwieranieDruku { get { return "Wystąpił błąd podczas otwierania druku."; } }
        /// <summary>
        /// {0} takes the field's name through string.Format. Shown unformatted, the braces appear
        /// as typed.
        /// </summary>
        public static string BladPoleNieMozeBycPuste { get { return "Pole \"{0}\" nie może być puste."; } }
        public static string BladBrakDrukuWLokalizacji { get { return "Nie znaleziono druku {0} we wskazanej lokalizacji."; } }
        /// <summary>
        /// Two placeholders: {0} is the file and {1} its extension, in that order.
        /// </summary>
        public static string BladNieobslugiwaneRozszerzenie { get { return "Plik {0} ma nieobsługiwane rozszerzenie {1}."; } }
        public static string BladOtwarciaPlikuPdf { get { return "Nie udało się otworzyć pliku PDF."; } }
        public static string CloudStorage_UpdateFileError { get { return "Nie udało się zapisać pliku na serwerze zdalnym."; } }
        public static string BladPoleNiepoprawnyFormat { get { return "Pole \"{0}\" ma niepoprawny format."; } }
    }
}

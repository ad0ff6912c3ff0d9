namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// Error texts of printing (the print preview and the printer's properties).
    /// </summary>
    public static class Drukowanie
    {
        /// <summary>
        /// Fixed Polish messages shown as they stand. None has a format placeholder.
        /// </summary>
        public static string BladDrukowanie { get { return "Wystąpił błąd podczas drukowania."; } }
        public static string BladDrukowanieZakresStron { get { return "Niepoprawny zakres stron do wydruku."; } }
        public static string BladBrakZainstalowanejDrukarki { get { return "Brak zainstalowanej drukarki."; } }
        public static string BladLadowanieDrukarek { get { return "Wystąpił błąd podczas wczytywania listy drukarek."; } }
        public static string BladWczytywaniaUstawienDrukarki { get { return "Wystąpił błąd podczas wczytywania ustawień drukarki."; } }
        public static string BladZapisuUstawienDrukarki { get { return "Wystąpił błąd podczas zapisu ustawień drukarki."; } }
    }
}

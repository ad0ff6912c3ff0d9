namespace BraneTor
{
    /// <summary>
    /// Texts of the statement lists' search and deletion (their resource is not in the sources; written from their use).
    /// </summary>
    public static class Constans
    {
        public static class Informacje
        {
            /// <summary>
            /// {0} the phrase searched for.
            /// </summary>
            public static string WyszukiwanieNieZnaleziono => "Nie znaleziono pozycji zawierających \"{0}\".";
        }

        public static class Bledy
        {
            public static string WyszukiwanieBlad => "Wyszukiwanie nie powiodło się.";

            public static string ZmianyPrzezIny => " Zestawienie zostało usunięte przez innego użytkownika.";

            public static string KartotekaUsuwanieBlad => "Nie udało się usunąć zaznaczonych zestawień.";
        }
    }
}

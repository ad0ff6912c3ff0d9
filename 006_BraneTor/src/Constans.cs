namespace BraneTor
{
    /// <summary>
    /// The texts JPKHelper reads for the search and the list's deleting (their class is not in the sources; texts after
    /// their names).
    /// </summary>
    internal static class Constans
    {
        internal static class Informacje
        {
            internal static string WyszukiwanieNieZnaleziono { get { return "Nie znaleziono wyników dla \"{0}\"."; } }
        }

        internal static class Bledy
        {
            internal static string WyszukiwanieBlad { get { return "Błąd wyszukiwania."; } }
            internal static string ZmianyPrzezIny { get { return " Dane zostały zmienione przez innego użytkownika."; } }
            internal static string KartotekaUsuwanieBlad { get { return "Błąd podczas usuwania z kartoteki."; } }
        }
    }
}

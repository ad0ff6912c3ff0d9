namespace BraneTor.Teksty
{
    /// <summary>
    /// The main window's status-bar description of the contractor database in use.
    /// </summary>
    internal static class BazaDanych
    {
        internal static string BazaPlikowa => "Baza danych: plikowa";

        internal static string BazaSerwerowa => "Baza danych: serwer ";
    }
}

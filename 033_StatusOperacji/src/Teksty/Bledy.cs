namespace StatusOperacji.Teksty.Bledy
{
    /// <summary>
    /// General error texts of an operation's status.
    /// </summary>
    public static class Generalne
    {
        public static string ErrorDB { get { return "Wystąpił błąd podczas pracy z bazą danych."; } }
    }
}

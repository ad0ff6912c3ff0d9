namespace Nordazo.KonfiguracjaUzytkownika.Texts
{
    /// <summary>
    /// Texts of the common buttons (the user-configuration library's text class, not in the sources); each text after its name.
    /// </summary>
    internal static class CommonButtons
    {
        internal static string Zakup => "Zakup";
    }
}

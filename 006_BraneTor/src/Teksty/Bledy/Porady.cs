namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// Hints added to error messages: what the user can do next.
    /// </summary>
    public static class Porady
    {
        public static string OdswiezDaneIUsunPonowniea { get { return "Odśwież dane i usuń ponownie."; } }
    }
}

namespace BraneTor.Enums.Slowa
{
    /// <summary>
    /// Help keywords (WpfHelper.SetHelpKeyword) of the contractor windows.
    /// </summary>
    public static class Slowa
    {
        public const string OknoKontrahenta = "OknoKontrahenta";
        public const string OknoRelacjaKontrahenta = "OknoRelacjaKontrahenta";
        public const string BazaKontrahentow = "BazaKontrahentow";
    }
}

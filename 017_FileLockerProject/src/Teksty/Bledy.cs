using System;

/// <summary>
/// Teksty (komunikaty) biblioteki
/// </summary>
namespace Teksty
{
    /// <summary>
    /// Komunikaty bledow
    /// </summary>
    public static class Bledy
    {
        /// <summary>
        /// Komunikat bledu pojawiajacy sie, gdy nie uda sie skopiowac strumienia
        /// </summary>
        public static String BladKopiowanieStrumieni
        {
            get
            {
                // {0} receives the full exception text from CopyStream via string.Format.
                return "Błąd podczas kopiowania strumieni: {0}";
            }
        }
        /// <summary>
        /// Komunikat bledu pojawiajacy sie, gdy inputFileStream nie jest null, ale jego length nie jest rowny outputFileStreamowi
        /// </summary>
        public static String BladRoznaWielkoscStrumieni
        {
            get
            {
                // Used when both copies finish but the input and output lengths differ.
                return "Wielkość strumienia wejściowego różni się od strumienia wyjściowego";
            }
        }
    }
}

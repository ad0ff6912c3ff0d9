namespace BraneTor
{
    /// <summary>
    /// Names of the PKPiR record list's properties, raised when they change.
    /// </summary>
    public static class PKPiRConstans
    {
        public const string WINDOW_PROPERTY_NAME_TITLE = "WindowTitle";

        public const string NAME_FIELD_PKPR_FILTR = "PKPiRFiltrWybrany";
    }

    /// <summary>
    /// Texts of the JPK windows (their resource is not in the sources; written from their use).
    /// </summary>
    public static class Animacja
    {
        public static string Nordazo => "Nie udało się wczytać zestawień JPK_FA.";
    }
}

namespace BraneTor.Teksty
{
    public static class Tytuly
    {
        public static string PKPiRListingDocuments => "Podatkowa księga przychodów i rozchodów";

        public static string PKPiRCreating => "Wybór zapisów do JPK_PKPiR";
    }
}

namespace BraneTor.Teksty.Bledy
{
    public static class Naglowki
    {
        public static string ServerConnectingFailed => "Nie udało się połączyć z bazą danych.";
    }
}

namespace BraneTor.Properties
{
    /// <summary>
    /// The program's resources (their resource file is not in the sources): texts after their names; the
    /// progress picture is a blank placeholder in Zasoby.
    /// </summary>
    internal static partial class Resources
    {
        internal static string ProgressGif => "/BraneTor;component/Zasoby/progress.gif";

        internal static string SprawdzDateBlad => "Nie udało się sprawdzić daty.";

        internal static string BlednaLicencja => "(błędna licencja)";

        internal static string WersjaAplikacjiAbout => " wersja ";

        internal static string PlikNiezapisanyCloud => "Plik nie został zapisany w chmurze. Czy zapisać zmiany przed kontynuowaniem?";
    }
}

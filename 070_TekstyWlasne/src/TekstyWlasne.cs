namespace TekstyWlasne
{
    /// <summary>
    /// The program's own message texts.
    /// </summary>
    public class TekstyWlasne
    {
        public static TekstyWlasne Instancja { get; } = new TekstyWlasne();

        /// <summary>{0} is the path of the missing file.</summary>
        public string BladBrakPliku => "Brak pliku: {0}";

        public string BladPodpisanieAssembly => "Nie udało się podpisać biblioteki.";

        public string BladPobranieStrongName => "Nie udało się odczytać silnej nazwy biblioteki.";

        public string ErrorDownloadingFileGeneral => "Nie udało się pobrać pliku.";
    }
}

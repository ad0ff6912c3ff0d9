namespace DostawcaDrukowProject.Entities
{
    /// <summary>
    /// klasa jest to klasa, która zawiera rezultat pobierania danych z serwera
    /// </summary>
    public class DownloadFromServerResult
    {
        /// <summary>
        /// Status pobierania dokumentu z serwera
        /// </summary>
        public StatusOperacji.Status Status { get; set; }

        /// <summary>
        /// Ścieżka do tymczasowego pliku po pobraniu z serwera
        /// </summary>
        public string DownloadedDocumentTempFilePath { get; set; }

        /// <summary>
        /// Krótka nazwa pliku (bez rozszerzenia) to wyciągnięcia z konfiguracji formatki
        /// </summary>
        public string DownloadedDocumentShortFileName { get; set; }
    }
}

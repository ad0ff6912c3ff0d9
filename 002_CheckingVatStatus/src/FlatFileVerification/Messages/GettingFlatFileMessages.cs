/*
 * Polish user-facing texts for getting, checking and unpacking the flat file.
 */
namespace CheckingVatStatus.FlatFileVerification.Messages
{
    public static class GettingFlatFileMessages
    {
        /// <summary>
        /// The checksum verifier uses this as the Message of every failed check and puts the
        /// specific reason, from the next four texts, in Details.
        /// </summary>
        public static string CheckChecksumError => "Podczas weryfikacji pliku płaskiego wystąpił błąd.";

        public static string NoFlatFile => "Plik płaski nie został znaleziony.";

        public static string NoChecksumFile => "Plik z sumą kontrolną nie został znaleziony.";

        public static string NoHashInChecksumFile => "Nie udało się odczytać sumy kontrolnej z pliku kontrolnego";

        public static string WrongHash => "Niepoprawna suma kontrolna pliku płaskiego.";

        public static string VerifyError => "Podczas sprawdzania sumy kontrolnaej pliku płaskiego wystąpił błąd.";

        /// <summary>
        /// The extractor reports every failed extraction with this text.
        /// </summary>
        public static string UnzipError => "Podczas wypakowywania plików wystąpił błąd.";

        public static string DownloadingError => "Podczas pobierania pliku płaskiego wystąpił błąd. Proszę spróbować później.";

        public static string CreateLinkError => "Podczas tworzenia adresu do pliku płaskiego wystąpił błąd.";

        public static string DownloadFlatFile => "Pobierz plik płaski";

        public static string DownloadAgainFlatFile => "Pobierz ponownie plik płaski";

        public static string FlatFileWasDownloaded => "Plik płaski został poprawnie pobrany.";

        public static string FlatFileIsUpToDate => "Zapisany na dysku plik płaski jest aktualny.";

        public static string Continue => "Aby kontynuować kliknij przycisk Dalej.";

        public static string WaitDescription => "Proszę czekać";

        /// <summary>
        /// These three are rebuilt from WaitDescription on each read, so changing that text changes
        /// all of them.
        /// </summary>
        public static string DownloadingDescritpion => $"Trwa pobieranie pliku. {WaitDescription}";

        public static string ExtractingDescritpion => $"Trwa rozpakowywanie pliku. {WaitDescription}";

        public static string ChecksumCheckingDescritpion => $"Weryfikacja pliku płaskiego. {WaitDescription}";
    }
}

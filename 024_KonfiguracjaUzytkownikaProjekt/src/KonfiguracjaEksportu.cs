namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Export options kept per user in the settings file.
    /// </summary>
    public class KonfiguracjaEksportu
    {
        /// <summary>
        /// Określa czy chcemy pliki PDF zabezpieczone przed edycja
        /// </summary>
        public bool ProtectPDFFromEditing { get; set; }
    }
}

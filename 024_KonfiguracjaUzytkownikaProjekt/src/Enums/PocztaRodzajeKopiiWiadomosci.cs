namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Możliwe wartości, rodzaje kopii wiadomości
    /// </summary>
    public enum PocztaRodzajeKopiiWiadomosci
    {
        /// <summary>
        /// Wiadomość nie ma mieć wysłanej kopii
        /// </summary>
        BRAK_KOPII,

        /// <summary>
        /// Wiadomość ma mieć kopię do nadawcy przez SMTP
        /// </summary>
        SMTP,

        /// <summary>
        /// Wiadomość ma mieć kopię do nadawcy przez IMAP
        /// </summary>
        IMAP
    };
}

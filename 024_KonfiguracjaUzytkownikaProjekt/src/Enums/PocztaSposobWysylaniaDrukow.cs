namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Sposób w jaki wysłano dokumenty drukowane
    /// Jeżeli brak -> BRAK_DANYCH - dokument nie został wysłany
    /// Jeżeli klient wyświetlił klienta pocztowego - KLIENT_POCZTOWY
    /// Jeżeli program z Drukami wysłał wiadomość - APLIKACJA_BRANETOR 
    /// </summary>
    public enum PocztaSposobWysylaniaDrukow
    {
        /// <summary>
        /// Brak wysłanej wiadomości
        /// </summary>
        BRAK_DANYCH,

        /// <summary>
        /// Wiadomość wysłana przez klienta pocztowego
        /// </summary>
        KLIENT_POCZTOWY,

        /// <summary>
        /// Wiadomość wysłana przez aplikację
        /// </summary>
        APLIKACJA_BRANETOR
    }
}

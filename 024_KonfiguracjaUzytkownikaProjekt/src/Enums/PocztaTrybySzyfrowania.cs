using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Możliwe tryby szyfrowania dla SMTP
    /// </summary>
    public enum PocztaTrybySzyfrowania
    {
        /// <summary>
        /// These values are the keys of DomyslnePortyStmp: 25, 587 and 465 in that order. Adding a
        /// mode without adding a port leaves that map without an entry for it.
        /// </summary>
        [Description("bez szyfrowania")]
        BEZ_SZYFROWANIA,

        /// <summary>
        /// Uruchumienie konta Tls za pomocą polecenia STARTTLS
        /// </summary>
        [Description("STARTTLS")]
        STARTTLS,

        /// <summary>
        /// Połączenie przez SSL, które nasłuchuje na innym porcie
        /// </summary>
        [Description("SSL/TLS")]
        SSL
    }
};

namespace CheckingVatStatus.Enums
{
    public enum VatStatusApiMethod
    {
        /// <summary>
        /// NONE is the default value and counts as neither a search nor an account check.
        /// </summary>
        NONE,
        // metoda do wyszukiwania danych dla podmiotu: nip, regon, numer rachunku bankowego
        SEARCH_BY_NIP,
        SEARCH_BY_REGON,
        SEARCH_BY_ACCOUNT,
        CHECK_BANK_ACCOUNT_BY_NIP,
        CHECK_BANK_ACCOUNT_BY_REGON
    }
}

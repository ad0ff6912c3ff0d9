namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// One invoice line; Faktura is the back-reference to its invoice.
    /// </summary>
    public interface IFakturaWiersz
    {
        int Id { get; set; }
        /// <summary>
        /// Number of the invoice this line belongs to.
        /// </summary>
        string NrFaktury { get; set; }
        /// <summary>
        /// Nazwa towaru lub usługi (P_7).
        /// </summary>
        string NazwaTowaruUslugi { get; set; }
        /// <summary>
        /// Miara towaru (P_8B)
        /// </summary>
        string MiaraTowarow { get; set; }
        /// <summary>
        /// Ilość towaru (P_8A).
        /// </summary>
        decimal? IloscTowarow { get; set; }
        /// <summary>
        /// Cena jednostkowa netto (P_9A).
        /// </summary>
        decimal? CenaJednostkowaNetto { get; set; }
        /// <summary>
        /// Cena jednostkowa brutto (P_10).
        /// </summary>
        decimal? CenaJednostkowaBrutto { get; set; }
        /// <summary>
        /// Kwota zniżek (P_12)
        /// </summary>
        decimal? KwotaZnizek { get; set; }
        /// <summary>
        /// Sprzedaż netto (P_11).
        /// </summary>
        decimal? WartoscSprzedazyNetto { get; set; }
        /// <summary>
        /// Wartosc sprzedazy.
        /// </summary>
        decimal? WartoscSprzedazyBrutto { get; set; }
        /// <summary>
        /// Stawka podatku P_12.
        /// </summary>
        string StawkaPodatku { get; set; }
        /// <summary>
        /// Relacja wsteczna do tablicy faktura.
        /// </summary>
        Entities.Faktura Faktura { get; set; }
    }
}

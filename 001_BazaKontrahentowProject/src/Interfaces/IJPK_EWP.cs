namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// JPK header for a flat-rate revenue record, with the row count and revenue total.
    /// </summary>
    public interface IJPK_EWP : IJPK
    {
        /// <summary>
        /// Identifier of the header.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Liczba wierszy.
        /// </summary>
        int LiczbaWierszy { get; set; }
        /// <summary>
        /// Wartosc z tablicy EWP.
        /// </summary>
        decimal? SumaPrzychodow { get; set; }
        /// <summary>
        /// Marks whether this file has been sent.
        /// </summary>
        bool Wyslane { get; set; }
    }
}

using System.Collections.Generic;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// JPK header for a revenue-and-expense ledger, adding inventory, cost and income totals.
    /// </summary>
    public interface IJPK_PKPiR : IJPK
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
        /// Wartosc z tablicy PKPiR.
        /// </summary>
        decimal? SumaPrzychodow { get; set; }
        /// <summary>
        /// Wartość z tablicy spisu środków trwałych.
        /// </summary>
        decimal? WartoscSpisuZNatNaPoczatekRokuPod { get; set; }
        /// <summary>
        /// Wartość z tablicy spisu środków trwałych.
        /// </summary>
        decimal? WartoscSpisuZNatNaKoniecRokuPod { get; set; }
        /// <summary>
        /// Koszty uzyskania przychodu.
        /// </summary>
        decimal? KosztyUzyskaniaPrzychodu { get; set; }
        /// <summary>
        /// Dochód.
        /// </summary>
        decimal? Dochod { get; set; }
        /// <summary>
        /// Wiersze tablicy PKPiRSpisZNatury.
        /// </summary>
        ISet<Entities.PKPiRSpisZNatury> PKPiRSpisyZNatury { get; set; }
        /// <summary>
        /// Marks whether this file has been sent.
        /// </summary>
        bool Wyslane { get; set; }
    }
}

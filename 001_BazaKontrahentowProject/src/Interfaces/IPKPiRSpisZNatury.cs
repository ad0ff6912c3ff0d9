using System;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// One inventory entry taken during the tax year; the comments give the printed column numbers.
    /// </summary>
    public interface IPKPiRSpisZNatury
    {
        /// <summary>
        /// Identifier of the entry.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Kolumna nr 1 - Lp.
        /// </summary>
        string LP { get; set; }
        /// <summary>
        /// Kolumna nr 2 - data (w ciągu roku podatkowego) spisu z natury.
        /// </summary>
        DateTime? DataSpisuZNatWCiaguRokuPod { get; set; }
        /// <summary>
        /// Kolumna nr 9 - wartość spisu w ciągu roku podatkowego.
        /// </summary>
        decimal? WartoscSpisuZNatWCiaguRokuPod { get; set; }
    }
}

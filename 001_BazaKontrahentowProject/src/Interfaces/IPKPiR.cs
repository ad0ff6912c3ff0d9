using System;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Revenue-and-expense ledger header; it holds rows and the JPK files built from it, and null
    /// amounts stand for no value.
    /// </summary>
    public interface IPKPiR
    {
        /// <summary>
        /// Identifier of the ledger.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Ledger rows; each row points back through IPKPiRWiersz.PKPiR.
        /// </summary>
        ISet<Entities.PKPiRWiersz> PKPiRWiersze { get; set; }
        /// <summary>
        /// JPK files built from this ledger.
        /// </summary>
        ISet<Entities.JPK_PKPiR> JPK_PKPiRLista { get; set; }
        /// <summary>
        /// Data od.
        /// </summary>
        DateTime? DataOd { get; set; }
        /// <summary>
        /// Data do.
        /// </summary>
        DateTime? DataDo { get; set; }
        /// <summary>
        /// Liczba wierszy.
        /// </summary>
        int LiczbaWierszy { get; set; }
        /// <summary>
        /// Nazwa podatnika - identyfikacja osoby.
        /// </summary>
        string ImieNazwiskoFirma { get; set; }
        /// <summary>
        /// Wartość sprzedanych towarów lub usług objętych sprzedażą, o której mowa w art. 14 ustawy (suma przychodów).
        /// </summary>
        decimal? WartoscSprzedanychTowarowIUslug { get; set; }
        /// <summary>
        /// Wartość pozostałych przychodów.
        /// </summary>
        decimal? PozostalePrzychody { get; set; }
        /// <summary>
        /// Suma przychodów.
        /// </summary>
        decimal? SumaPrzychodow { get; set; }
        /// <summary>
        /// Zakup towarów wg cen zakupu.
        /// </summary>
        decimal? ZakupWgCenZakupu { get; set; }
        /// <summary>
        /// Koszty uboczne zakupu.
        /// </summary>
        decimal? KosztyUboczneZakupu { get; set; }
        /// <summary>
        /// Wynagrodzenia w gotowce i naturze.
        /// </summary>
        decimal? WynagrodzeniaWGotowceINaturze { get; set; }
        /// <summary>
        /// Pozostałe wydatki.
        /// </summary>
        decimal? PozostaleWydatki { get; set; }
        /// <summary>
        /// Suma wydatków.
        /// </summary>
        decimal? SumaWydatkow { get; set; }
        /// <summary>
        /// Pole wolne.
        /// </summary>
        decimal? WydatkiPoleWolne { get; set; }
        /// <summary>
        /// Koszty badań i rozwoju.
        /// </summary>
        decimal? KosztyBadRoz { get; set; }
    }
}

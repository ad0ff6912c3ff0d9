using System;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// One ledger row; the comments give the printed column numbers, with column 16 split into a
    /// description and a value.
    /// </summary>
    public interface IPKPiRWiersz
    {
        /// <summary>
        /// Identifier of the row.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Kolumna 1 i 14 - LP.
        /// </summary>
        string LP { get; set; }
        /// <summary>
        /// Kolumna nr 2 - data zdarzenia gospodarczego.
        /// </summary>
        DateTime? DataZdarzeniaGosp { get; set; }
        /// <summary>
        /// Kolumna nr 3 - nr dowodu księgowego.
        /// </summary>
        string NrDowoduKsiegowego { get; set; }
        /// <summary>
        /// Kolumna nr 4 - imię i nazwisko/nazwa (firma) osoby, z którą wiąże się zdarzenie gospodarcze.
        /// </summary>
        string KontrahentImieINazwiskoFirma { get; set; }
        /// <summary>
        /// Kolumna nr 5 - adres osoby, z którą wiąże się zdarzenie gospodarcze.
        /// </summary>
        string KontrahentAdres { get; set; }
        /// <summary>
        /// Kolumna nr 6 - opis zdarzenia gospodarczego.
        /// </summary>
        string OpisZdarzeniaGospodarczego { get; set; }
        /// <summary>
        /// Kolumna nr 7 - wartość sprzedanych towarów i usługobjętych sprzedażą.
        /// </summary>
        decimal? PrzychodSprzedaneTowaryUslugi { get; set; }
        /// <summary>
        /// Kolumna nr 8 - pozostałe przychody.
        /// </summary>
        decimal? PrzychodPozostale { get; set; }
        /// <summary>
        /// Kolumna nr 9 - przychód razem.
        /// </summary>
        decimal? PrzychodRazem { get; set; }
        /// <summary>
        /// Kolumna nr 10 - zakup towarów handlowych, materiałów i surowców (wg cen zakupu).
        /// </summary>
        decimal? ZakupTowarow { get; set; }
        /// <summary>
        /// Kolumna nr 11 - koszty uboczne zakupu.
        /// </summary>
        decimal? KosztyUboczneZakupu { get; set; }
        /// <summary>
        /// Kolumna nr 12 - wynagrodzenia w gotówce i naturze.
        /// </summary>
        decimal? WydatkiGotowkaINatura { get; set; }
        /// <summary>
        /// Kolumna nr 13 - pozostałe wydatki.
        /// </summary>
        decimal? WydatkiPozostale { get; set; }
        /// <summary>
        /// Kolumna nr 14 - wydatki razem (w złotych).
        /// </summary>
        decimal? WydatkiRazem { get; set; }
        /// <summary>
        /// Kolumna nr 15 - pole wolne.
        /// </summary>
        decimal? WydatkiPoleWolne { get; set; }
        /// <summary>
        /// Kolumna nr 16 - koszty bad. i rozw. (opis).
        /// </summary>
        string KosztyBadRozwOpis { get; set; }
        /// <summary>
        /// Kolumna nr 16 - koszty bad. i rozw.(wartość).
        /// </summary>
        decimal? KosztyBadRozwWartosc { get; set; }
        /// <summary>
        /// Kolumna nr 17 - uwagi.
        /// </summary>
        string Uwagi { get; set; }
        /// <summary>
        /// Relacja zwrotna do tablicy PKPiR.
        /// </summary>
        Entities.PKPiR PKPiR { get; set; }
    }
}

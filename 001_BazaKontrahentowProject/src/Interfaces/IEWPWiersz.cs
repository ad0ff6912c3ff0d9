using System;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// One row of a flat-rate revenue record; the property comments give the printed column
    /// numbers.
    /// </summary>
    public interface IEWPWiersz
    {
        /// <summary>
        /// Identifier of the row.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Kolumna nr. 1 LP.
        /// </summary>
        string LP { get; set; }
        /// <summary>
        /// Kolumna nr. 2 Data dokonania zapisu.
        /// </summary>
        DateTime? DataWpisu { get; set; }
        /// <summary>
        /// Kolumna nr. 3 Data uzyskania przychodu.
        /// </summary>
        DateTime? DataUzyskaniaPrzychodu { get; set; }
        /// <summary>
        /// Kolumna nr. 4 Nr dowodu księgowego.
        /// </summary>
        string NrDowoduKsiegowego { get; set; }
        // W kolumnach 5-11 zapisuje się przychód z poszczególnych rodzajów
        /// <summary>
        /// Kolumna nr. 5 Przychód z działalności wolnej [stawka 20%].
        /// </summary>
        decimal? KwotaPrzychodu20 { get; set; }
        /// <summary>
        /// Kolumna nr. 6 Kwota przychodu z działalności zaliczonej do II kategorii (17%).
        /// </summary>
        decimal? KwotaPrzychodu17 { get; set; }
        /// <summary>
        /// Kolumna nr. 7 Przychód z działalności wolnej (10%).
        /// </summary>
        decimal? KwotaPrzychodu10 { get; set; }
        /// <summary>
        /// Kolumna nr. 8 Przychód z działalności wolnej (8,5%).
        /// </summary>
        decimal? KwotaPrzychodu8_5 { get; set; }
        /// <summary>
        /// Kolumna nr. 9 Przychód z działalności wolnej (5,5%).
        /// </summary>
        decimal? KwotaPrzychodu5_5 { get; set; }
        /// <summary>
        /// Kolumna nr. 10 Przychód z działalności wolnej (3%).
        /// </summary>
        decimal? KwotaPrzychodu3 { get; set; }
        /// <summary>
        /// Kolumna nr. 11 Ogółem przychody.
        /// </summary>
        decimal? OgolemPrzychody { get; set; }
        /// <summary>
        /// Kolumna nr. 12 Uwagi.
        /// </summary>
        DateTime? Uwagi { get; set; }
        // właściwość pomocnicza
        string UwagiTekst { get; set; }
        /// <summary>
        /// Relacja zwrotna do tablicy EWP.
        /// </summary>
        Entities.EWP EWP { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Flat-rate revenue record header; one sum per tax rate plus an overall total, with nullable
    /// amounts where a null stands for no value.
    /// </summary>
    public interface IEWP
    {
        /// <summary>
        /// Identifier of the record.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Rows belonging to this record; each row points back through IEWPWiersz.EWP.
        /// </summary>
        ISet<Entities.EWPWiersz> EWPWiersze { get; set; }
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
        /// Suma przychodów (Stawka 20%).
        /// </summary>
        decimal? SumaPrzychodow20 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 17%).
        /// </summary>
        decimal? SumaPrzychodow17 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 15%).
        /// </summary>
        decimal? SumaPrzychodow15 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 12,5%).
        /// </summary>
        decimal? SumaPrzychodow12_5 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 10%).
        /// </summary>
        decimal? SumaPrzychodow10 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 8,5%).
        /// </summary>
        decimal? SumaPrzychodow8_5 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 5,5%).
        /// </summary>
        decimal? SumaPrzychodow5_5 { get; set; }
        /// <summary>
        /// Suma przychodów (Stawka 3%).
        /// </summary>
        decimal? SumaPrzychodow3 { get; set; }
        /// <summary>
        /// Razem przychody.
        /// </summary>
        decimal? RazemPrzychody { get; set; }
    }
}

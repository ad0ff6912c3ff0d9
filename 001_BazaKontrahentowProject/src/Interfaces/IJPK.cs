using System;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Common header for JPK files: form identification, period, and taxpayer identity and address.
    /// Address parts are plain strings.
    /// </summary>
    public interface IJPK
    {
        /// <summary>
        /// Kod formularza podatkowego.
        /// </summary>
        string KodFormularza { get; set; }
        /// <summary>
        /// Wariant formularza podatkowego.
        /// </summary>
        int WariantFormularza { get; set; }
        /// <summary>
        /// Numer celu złożenia JPK.
        /// </summary>
        int CelZlozenia { get; set; }
        /// <summary>
        /// Data wytworzenia JPK.
        /// </summary>
        DateTime? DataWytworzeniaJPK { get; set; }
        /// <summary>
        /// Data od.
        /// </summary>
        DateTime? DataOd { get; set; }
        /// <summary>
        /// Data do.
        /// </summary>
        DateTime? DataDo { get; set; }
        /// <summary>
        /// Kod walut domyślny.
        /// </summary>
        string DomyslnyKodWaluty { get; set; }
        /// <summary>
        /// Kod naczelnika urzędu skarbowego.
        /// </summary>
        string KodUrzedu { get; set; }
        /// <summary>
        /// Nr NIP.
        /// </summary>
        string NIP { get; set; }
        /// <summary>
        /// Pełna nazwa.
        /// </summary>
        string PelnaNazwa { get; set; }
        /// <summary>
        /// Nr regon.
        /// </summary>
        string Regon { get; set; }
        /// <summary>
        /// Kod kraju.
        /// </summary>
        string KodKraju { get; set; }
        /// <summary>
        /// Województwo.
        /// </summary>
        string Wojewodztwo { get; set; }
        /// <summary>
        /// Powiat.
        /// </summary>
        string Powiat { get; set; }
        /// <summary>
        /// Gmina.
        /// </summary>
        string Gmina { get; set; }
        /// <summary>
        /// Ulica.
        /// </summary>
        string Ulica { get; set; }
        /// <summary>
        /// Nr domu.
        /// </summary>
        string NrDomu { get; set; }
        /// <summary>
        /// Nr lokalu.
        /// </summary>
        string NrLokalu { get; set; }
        /// <summary>
        /// Miejscowość.
        /// </summary>
        string Miejscowosc { get; set; }
        /// <summary>
        /// Kod pocztowy.
        /// </summary>
        string KodPocztowy { get; set; }
        /// <summary>
        /// Poczta
        /// </summary>
        string Poczta { get; set; }
    }
}

/*
 * Extends IJPK with summary totals: counts and nullable sums of invoices, invoice rows and orders,
 * five nullable rate amounts, a sent flag and a version string. The counts are plain ints, so they
 * default to zero rather than unset.
 */
namespace BazaKontrahentowProject.Interfaces
{
    public interface IZestawienieJPKFA : IJPK
    {
        int LiczbaFaktur { get; set; }
        decimal? WartoscFaktur { get; set; }
        int LiczbaWierszyFaktur { get; set; }
        decimal? WartoscWierszyFaktur { get; set; }
        decimal? WartoscZamowien { get; set; }
        int LiczbaZamowien { get; set; }
        decimal? Stawka1 { get; set; }
        decimal? Stawka2 { get; set; }
        decimal? Stawka3 { get; set; }
        decimal? Stawka4 { get; set; }
        decimal? Stawka5 { get; set; }
        bool Wyslane { get; set; }
        string WersjaJpkFa { get; set; }
    }
}

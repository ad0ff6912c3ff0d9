/*
 * Describes one order row: a name, a unit, a nullable quantity, net unit price, net value and tax
 * amount, plus a string tax rate.
 */
namespace BazaKontrahentowProject.Interfaces
{
    public interface IZamowienieWiersz
    {
        string ZamNazwaTowaruUslugi { get; set; }
        string ZamMiaraTowarow { get; set; }
        decimal? ZamIloscTowarow { get; set; }
        decimal? ZamCenaJednostkowaNetto { get; set; }
        decimal? ZamWartoscSprzedazyNetto { get; set; }
        decimal? ZamKwotaPodatku { get; set; }
        string ZamStawkaPodatku { get; set; }
    }
}

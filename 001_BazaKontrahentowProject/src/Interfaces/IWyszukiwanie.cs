/*
 * Exposes one read-only search phrase string, supplied by implementers.
 */
namespace BazaKontrahentowProject.Interfaces
{
    public interface IWyszukiwanie
    {
        string WyszukiwanieFraza { get; }
    }
}

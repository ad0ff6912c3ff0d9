/*
 * Exposes a row identifier typed as string, not Guid.
 */
namespace BazaKontrahentowProject.Interfaces
{
    public interface IAddRowGuid
    {
        string RowGuid { get; set; }
    }
}

/*
 * A single IsDeleted flag that implementers expose for reading and writing.
 */
namespace BazaKontrahentowProject.Interfaces
{
    public interface ISoftDeletable
    {
        bool IsDeleted { get; set; }
    }
}

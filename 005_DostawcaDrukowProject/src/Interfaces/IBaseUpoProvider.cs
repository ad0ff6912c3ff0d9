/*
 * Declares a UPO source: an async update check, plus Get taking schema version, destination path
 * and UpoType, returning Status.
 */
using DostawcaDrukowProject.Enums;
using StatusOperacji;
using System.Threading.Tasks;

namespace DostawcaDrukowProject.Interfaces
{
    public interface IBaseUpoProvider
    {
        string SourceDocumentName { get; }

        Task<bool> CheckIfUpoUpdateIsAvailableAsync();

        Status Get(string schemaVersion, string upoDestinationFilePath, UpoType upoType);
    }
}

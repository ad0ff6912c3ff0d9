using System.Threading.Tasks;
using DostawcaDrukowProject.Entities;

namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Baza dla dostarczaców dokumentów na klientów SOAP.
    /// </summary>
    public interface IBaseDocumentProvider
    {
        /// <summary>
        /// Downloads the document asynchronously and returns the result object.
        /// </summary>
        Task<DownloadFromServerResult> DownloadFromServerAsync();
    }
}

using System.Threading;
using System.Threading.Tasks;
using ElectronicFinancialStatements.KasApi.ApiFiles;

namespace ElectronicFinancialStatements.KasApi.Client
{
    /// <summary>
    /// The calls of the financial statements service that the filing window makes.
    /// </summary>
    public interface IKasApiClient
    {
        Task<RequestResponse<ApiFiles.InitResponse.InitResponse>> SendInitAsync(string initRequestXmlContent);

        Task<RequestResponse<ApiFiles.FinishResponse.FinishResponse>> SendFinishAsync(string finishRequestXmlContent);

        Task<RequestResponse<ApiFiles.StatusResponse.StatusResponse>> SendStatusAsync(string referenceNumber);

        /// <summary>
        /// Only the file upload can be cancelled; the other calls take no token.
        /// </summary>
        Task<RequestResponse<bool>> PutFileAsync(string filePath, string apiReferenceId, string apiFileId, CancellationToken token);
    }
}

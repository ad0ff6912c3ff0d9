/*
 * Sends financial-statement documents to a remote HTTP API and reads back the results, using
 * RestSharp. Four requests are supported: posting an init XML, posting a finish XML, looking up
 * status by a reference number, and uploading a file's bytes for a reference and id. Each method
 * builds its own client and request, sends once, and packs the outcome into a RequestResponse.
 * That result holds a status flag, a message, and either the JSON-deserialized success body or an
 * ExceptionResponse. Anything thrown while building or sending is caught, so callers read Status
 * instead of handling exceptions.
 */
using ElectronicFinancialStatements.KasApi.ApiFiles;
using ElectronicFinancialStatements.KasApi.ApiFiles.ExceptionResponse;
using ElectronicFinancialStatements.KasApi.ApiFiles.FinishResponse;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse;
using ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse;
using ElectronicFinancialStatements.KasApi.Configuration;
using RestSharp;
using RestSharp.Serialization.Json;
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace ElectronicFinancialStatements.KasApi.Client
{
    public class KasApiClient : IKasApiClient
    {
        /// <summary>
        /// Read only for its ApiAddress, which is the base URI that every request's Resource path
        /// is resolved against.
        /// </summary>
        private readonly Configuration.Configuration _configuration;
        /// <summary>
        /// A fresh client is made on every call, so no connection state carries over between
        /// requests; new Uri throws on a null or malformed address, and each caller calls this
        /// inside its try block, so that becomes a failed RequestResponse rather than an escaping
        /// exception.
        /// </summary>
        private RestClient GetRestClient() => new RestClient(new Uri(_configuration.ApiAddress));

        public KasApiClient(Configuration.Configuration apiConfiguration)
        {
            _configuration = apiConfiguration;
        }

        public async Task<RequestResponse<InitResponse>> SendInitAsync(string initRequestXmlContent)
        {
            var requestResponse = new RequestResponse<InitResponse>();

            try
            {
                RestClient client = this.GetRestClient();

                JsonDeserializer deserializer = new JsonDeserializer();

                RestRequest request = new RestRequest()
                {
                    Method = Method.POST,
                    Resource = "/api/fs/UploadFsInitRequest"
                };
                // The XML string goes in unchanged as the raw request body; nothing here validates
                // it.
                request.AddParameter("text/xml", initRequestXmlContent, ParameterType.RequestBody);

                request.AddHeader("content-type", "application/xml");
                var response = await client.ExecuteTaskAsync(request);

                // Only exactly 200 counts as success: a 201 or 202 falls to the else branch and
                // its body is read as an ExceptionResponse.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    requestResponse.Status = true;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiInitRequesetHasBeenSend;
                    requestResponse.ApiResponse = deserializer.Deserialize<InitResponse>(response);
                }
                else
                {
                    requestResponse.Status = false;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiInitRequestErrorWhileSending;
                    requestResponse.ApiException = deserializer.Deserialize<ExceptionResponse>(response);
                }
            }
            catch (Exception exception)
            {
                requestResponse.Status = false;
                // On a thrown exception the message is the exception's own text instead of a
                // localized one, and neither ApiResponse nor ApiException is assigned here.
                requestResponse.Message = exception.Message;
            }

            return requestResponse;
        }

        /// <summary>
        /// Same flow as SendInitAsync, differing only in endpoint, message texts and the
        /// FinishResponse body type.
        /// </summary>
        public async Task<RequestResponse<FinishResponse>> SendFinishAsync(string finishRequestXmlContent)
        {
            var requestResponse = new RequestResponse<FinishResponse>();

            try
            {
                RestClient client = this.GetRestClient();

                JsonDeserializer deserializer = new JsonDeserializer();

                RestRequest request = new RestRequest()
                {
                    Method = Method.POST
                };

                request.Resource = "/api/fs/UploadFsFinishRequest";
                request.AddParameter("text/xml", finishRequestXmlContent, ParameterType.RequestBody);
                request.AddHeader("content-type", "application/xml");

                var response = await client.ExecuteTaskAsync(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    requestResponse.Status = true;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiFinishRequesetHasBeenSend;
                    requestResponse.ApiResponse = deserializer.Deserialize<FinishResponse>(response);
                }
                else
                {
                    requestResponse.Status = false;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiFinishRequestErrorWhileSending;
                    requestResponse.ApiException = deserializer.Deserialize<ExceptionResponse>(response);
                }

            }
            catch (Exception exception)
            {
                requestResponse.Status = false;
                requestResponse.Message = exception.Message;
            }

            return requestResponse;
        }

        /// <summary>
        /// Looks up a submission by reference number with a GET, so no body is sent and the
        /// reference travels in the URL path.
        /// </summary>
        public async Task<RequestResponse<StatusResponse>> SendStatusAsync(string referenceNumber)
        {
            var requestResponse = new RequestResponse<StatusResponse>();

            try
            {
                RestClient client = this.GetRestClient();

                JsonDeserializer deserializer = new JsonDeserializer();

                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.Resource = "/api/fs/byRefNr/{referenceNumber}";
                // The segment name must match the {referenceNumber} placeholder in Resource
                // exactly, or the braces stay in the sent path.
                request.AddUrlSegment("referenceNumber", referenceNumber);
                request.AddHeader("content-type", "application/xml");
                var response = await client.ExecuteTaskAsync(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {

                    // Here the body is deserialized before Status is set, so if deserialization
                    // throws, control jumps to the catch with Status never having been set to
                    // true.
                    requestResponse.ApiResponse = deserializer.Deserialize<StatusResponse>(response);
                    requestResponse.Status = true;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiStatusRequesetHasBeenSend;
                }
                else
                {
                    requestResponse.Status = false;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiStatusRequestErrorWhileSending;
                    requestResponse.ApiException = deserializer.Deserialize<ExceptionResponse>(response);
                }


            }
            catch (Exception exception)
            {
                requestResponse.Status = false;
                requestResponse.Message = exception.Message;
            }

            return requestResponse;
        }

        /// <summary>
        /// Uploads a file's raw bytes under a reference and a file id; on success ApiResponse is
        /// just true, since the response body is not read.
        /// </summary>
        public async Task<RequestResponse<bool>> PutFileAsync(string filePath, string apiReferenceId, string apiFileId, CancellationToken token)
        {
            var requestResponse = new RequestResponse<bool>();

            try
            {
                RestClient client = this.GetRestClient();
                // Only the bare file name is used, for the success or error message text.
                string fileName = Path.GetFileName(filePath);

                RestRequest request = new RestRequest
                {
                    Method = Method.PUT,
                    Resource = "/api/fs/uploadFsUPO/{referenceNumber}/{uniqueid}",
                };

                request.AddHeader("content-type", "application/xml");
                request.AddUrlSegment("referenceNumber", apiReferenceId);
                request.AddUrlSegment("uniqueid", apiFileId);
                // The whole file is read into memory in one call; a missing or unreadable file
                // throws here and is reported through the catch with the exception's message.
                request.AddParameter("application/octet-stream", File.ReadAllBytes(filePath), ParameterType.RequestBody);

                // The cancellation token reaches only the HTTP send, not the file read above it.
                var response = await client.ExecuteTaskAsync(request, token);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    requestResponse.Status = true;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiPutFileSuccess(fileName);
                    requestResponse.ApiResponse = true;
                }
                else
                {
                    requestResponse.Status = false;
                    requestResponse.Message = Texts.ElectronicFinancialStatements.KasApiPutFileError(fileName);
                    // The deserializer is created only on this branch because a successful
                    // upload's body is never parsed.
                    var deserializer = new JsonDeserializer();
                    requestResponse.ApiException = deserializer.Deserialize<ExceptionResponse>(response);
                }
                // The result is returned inside the try block, and again from the catch, instead
                // of once after both.
                return requestResponse;

            }
            catch (Exception exception)
            {
                requestResponse.Status = false;
                requestResponse.Message = exception.Message;
                return requestResponse;
            }
        }
    }
}

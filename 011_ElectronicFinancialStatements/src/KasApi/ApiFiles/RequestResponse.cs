/*
 * Carries the outcome of one API call: a status flag, a message, a typed response body and a
 * parsed error response, either of which may be absent.
 */
using System;
using System.Linq;
using RestSharp.Serialization.Json;
using ElectronicFinancialStatements.KasApi.ApiFiles.ExceptionResponse;

namespace ElectronicFinancialStatements.KasApi.ApiFiles
{
    public class RequestResponse<T>
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public ExceptionResponse.ExceptionResponse ApiException { get; set; }
        public T ApiResponse { get; set; }

        public string ApiResponseAsJson()
        {
            // Missing parts become empty strings that the whitespace filter drops, so the result
            // is empty when both are null and has no newline when only one is set.
            return string.Join(Environment.NewLine, new[]
            {
                ApiResponse == null ? string.Empty : new JsonSerializer().Serialize(ApiResponse),
                ApiException == null ? string.Empty : new JsonSerializer().Serialize(ApiException)
            }.Where(x => !string.IsNullOrWhiteSpace(x)));
        }
    }
}

/*
 * Holds the shape of a status reply as RestSharp deserializes it; the DeserializeAs attributes
 * bind the JSON keys UPO, encoding and value, and Upo carries the receipt content together with
 * its encoding.
 */
using System.Text;
using RestSharp.Deserializers;

namespace ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse
{
    public class StatusResponse
    {
        public string Details { get; set; }

        [DeserializeAs(Name = "UPO")]
        public Upo Upo { get; set; }

        public string ReferenceNumber { get; set; }

        public long Timestamp { get; set; }

        public int Code { get; set; }
    }

    public class Upo
    {
        [DeserializeAs(Name = "encoding")]
        public string Encoding { get; set; }

        [DeserializeAs(Name = "value")]
        public string Value { get; set; }
    }
}

/*
 * Base for result payloads, holding the "requestId" string returned with each answer.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class Result
    {
        [DeserializeAs(Name = "requestId")]
        public string RequestId { get; set; }
    }
}

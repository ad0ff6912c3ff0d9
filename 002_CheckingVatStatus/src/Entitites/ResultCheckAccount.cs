/*
 * Account check result; "accountAssigned" is kept as a raw string, not a bool.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class ResultCheckAccount : Result
    {
        [DeserializeAs(Name = "accountAssigned")]
        public string AccountAssigned { get; set; }
    }
}

/*
 * Response to an account check; the "result" payload is mapped to ResultCheckAccount, and code and
 * message are inherited.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class CheckAccountResponse : ResponseException
    {
        [DeserializeAs(Name = "result")]
        public ResultCheckAccount Result { get; set; }
    }
}

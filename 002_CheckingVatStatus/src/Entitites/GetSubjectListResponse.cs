/*
 * Response to a subject list query, with the "result" payload mapped to ResultGetSubjectList.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class GetSubjectListResponse : ResponseException
    {
        [DeserializeAs(Name = "result")]
        public ResultGetSubjectList Result { get; set; }
    }
}

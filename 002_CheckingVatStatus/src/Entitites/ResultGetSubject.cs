/*
 * Single subject lookup result, with "subject" mapped to Subject.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class ResultGetSubject : Result
    {
        [DeserializeAs(Name = "subject")]
        public Subject Subject { get; set; }
    }
}

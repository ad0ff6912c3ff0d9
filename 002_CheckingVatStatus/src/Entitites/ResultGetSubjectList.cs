/*
 * Subject list lookup result; the "subjects" JSON array is mapped to SubjectList, which may be
 * null.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class ResultGetSubjectList : Result
    {
        [DeserializeAs(Name = "subjects")]
        public List<Subject> SubjectList { get; set; }
    }
}

using System.Collections.Generic;
using GUSApiManager.Enums;

namespace GUSApiManager.Entities
{
    /// <summary>
    /// The gateway's reply: whether the lookup was done, its code and message, and the subjects found.
    /// </summary>
    public class Response
    {
        public bool Status { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }

        public string SearchValue { get; set; }

        public SearchByEnum SearchBy { get; set; }

        public List<Data> Data { get; set; } = new List<Data>();
    }
}

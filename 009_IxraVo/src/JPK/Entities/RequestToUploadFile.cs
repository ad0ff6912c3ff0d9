/*
 * Plain data holder pairing a blob name and a file name with a URL, a method string and a list of
 * Header entries.
 */
using System.Collections.Generic;

namespace IxraVo.JPK.Entities
{
    public class RequestToUploadFile
    {
        public string BlobName { get; set; }
        public string FileName { get; set; }
        public string Url { get; set; }
        public string Method { get; set; }
        public List<Header> HeaderList { get; set; }
    }
}

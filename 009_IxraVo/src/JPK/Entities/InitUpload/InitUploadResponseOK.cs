/*
 * Holds a reference number, a timeout in seconds and a list of RequestToUploadFile entries.
 */
using System.Collections.Generic;

namespace IxraVo.JPK.Entities.InitUpload
{
    public class InitUploadResponseOK
    {
        public string ReferenceNumber { get; set; }
        public int TimeoutInSec { get; set; }
        public List<RequestToUploadFile> RequestToUploadFileList { get; set; }
    }
}

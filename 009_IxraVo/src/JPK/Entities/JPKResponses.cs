/*
 * Plain data classes for request and response payloads: error bodies, a status reply with code,
 * description, details, Upo string and timestamp, an upload-finish request listing blob names, and
 * a key/value header.
 */
using System;
using System.Collections.Generic;
using IxraVo.JPK.Classes;

namespace IxraVo.JPK.Entities
{
    public class BadRequest
    {
        public string Message { get; set; }

        public List<string> Errors { get; set; }
    }

    public class StatusResponseOK
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public string Details { get; set; }

        public string Upo { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Converts the string Code to an int through JpkDocumentTools.GetCode; the parsing rules
        /// live in that helper.
        /// </summary>
        public int GetCode()
        {
            return JpkDocumentTools.GetCode(this.Code);
        }
    }

    public class FinishUploadRequest
    {
        public string ReferenceNumber { get; set; }
        
        public List<string> AzureBlobNameList { get; set; }
    }

    public class Header
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    public class InternalServerError
    {
        public string Message { get; set; }
    }
}

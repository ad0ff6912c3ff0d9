/*
 * Adds a Code string to BadRequest, which GetCode turns into an integer through
 * JpkDocumentTools.GetCode.
 */
using IxraVo.JPK.Classes;

namespace IxraVo.JPK.Entities.DocumentStatus
{
    public class StatusResponseBadRequest : BadRequest
    {
        public string Code { get; set; }
        public int GetCode()
        {
            return JpkDocumentTools.GetCode(Code);
        }
    }
}

/*
 * Carries a status flag, a Response, an optional numeric error code and a message.
 */
namespace WzoryDrukowMechanizmy.Entities.CurrentDateTime
{
    public class CurrentDate
    {
        public bool Status { get; set; }
        public Response Response { get; set; }
        public int? ErrorCode { get; set; }
        public string Message { get; set; }
    }
}

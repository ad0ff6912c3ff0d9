namespace GUSApiManager.Enums
{
    /// <summary>
    /// The gateway's reply codes; Response.Code carries the number as text ("200").
    /// </summary>
    public enum StatusCode
    {
        OK = 200,
        NoContent = 204,
        BadRequest = 400,
        Forbidden = 403
    }
}

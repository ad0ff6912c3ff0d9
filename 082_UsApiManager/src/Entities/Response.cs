namespace UsApiManager.Entities
{
    /// <summary>
    /// The answer of the tax offices' e-service API for one office.
    /// </summary>
    public class Response
    {
        public bool Status { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }

        public string EspLink { get; set; }
    }
}

namespace ElectronicFinancialStatements.KasApi.ApiFiles.ExceptionResponse
{
    /// <summary>
    /// Error reply of the financial statements service (JSON), returned with any status other than 200.
    /// </summary>
    public class ExceptionResponse
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public string Details { get; set; }
    }
}

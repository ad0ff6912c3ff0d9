namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse
{
    /// <summary>
    /// The keys of the init response's header entries: the filing's session token (its reference
    /// number) and the reference of the file to upload.
    /// </summary>
    public static class Response
    {
        public static class EntryKey
        {
            public const string SessionToken = "SessionToken";
            public const string DocumentReferenceNumber = "DocumentReferenceNumber";
        }
    }
}

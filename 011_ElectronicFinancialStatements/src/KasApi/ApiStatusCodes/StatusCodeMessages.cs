namespace ElectronicFinancialStatements.KasApi.ApiStatusCodes
{
    /// <summary>
    /// The messages shown beside a status of a sent package that the code table does not name as
    /// final.
    /// </summary>
    public static class StatusCodeMessages
    {
        public const string NoFinalStatus = "Brak statusu końcowego.";
        public const string NoFinalStatusWithPossibleConsequences = "Brak statusu końcowego; dokument może zostać odrzucony.";
    }
}

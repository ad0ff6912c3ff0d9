namespace ElectronicFinancialStatements.Enums
{
    /// <summary>
    /// Where a financial statement is filed: KRS, KAS (the e-financial-statement API), a tax office (US) or, for
    /// a local-government budget establishment, its supervising body.
    /// </summary>
    public enum FinancialStatementKind
    {
        KRS,
        KAS,
        US,
        SAMORZ_ZAKL_BUDZETOWY,
        /// <summary>No statement (a document of another kind).</summary>
        None
    }
}

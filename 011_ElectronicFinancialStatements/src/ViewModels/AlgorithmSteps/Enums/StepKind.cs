namespace ElectronicFinancialStatements.ViewModels.AlgorithmSteps.Enums
{
    /// <summary>
    /// The steps of the filing wizard.
    /// </summary>
    public enum StepKind
    {
        ADDING_FILES,
        CREATING_AND_SIGNING_XML,
        CREATING_PDF_FOR_US,
        CREATING_PDF_FOR_US_SAMORZ_ZAKL_BUDZETOWY,
        SENDING_KRS,
        GENERATING_KAS_PACKAGE,
        SENDING_KAS_PACKAGE,
        GETTING_DISPLAYING_XML_UPO
    }
}

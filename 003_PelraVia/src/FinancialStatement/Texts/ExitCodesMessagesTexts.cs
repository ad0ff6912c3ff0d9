namespace PelraVia.FinancialStatement.Texts
{
    /// <summary>
    /// The two parts of the question asked before a statement is imported.
    /// </summary>
    public static class ExitCodesMessagesTexts
    {
        public static string AccessibilityDataTextForMessageCompose
        {
            get { return "Nie wszystkie dane ze sprawozdania finansowego mogą zostać zaimportowane do pliku Nordazo."; }
        }

        public static string QuestionAboutContinuationConversionAfterUserAgreedPkpSupplierDataCannotBeConvert
        {
            get { return "Czy kontynuować konwersję?"; }
        }
    }
}

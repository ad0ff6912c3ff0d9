namespace BraneTor.FinancialStatements.Import
{
    /// <summary>
    /// The texts of the import's open-file dialog: a filter entry for one kind of file, and the
    /// entry for both kinds the import reads (forms packages and Bilans Nordazo 2017 statements)
    /// before the two single entries.
    /// </summary>
    public static class Komunikaty_pl_PL
    {
        public const string ZapisPliku_NazwaZDomyslnymRozszerzeniem = "{0} (*{1})|*{1}";

        public const string ZapisPliku_NazwaZDomyslnymiRozszerzeniami = "{0} (*{1};*{2})|*{1};*{2}|{3}|{4} (*{5})|*{5}";

        public const string ZapisPliku_SprawozdanieFinansowe2017 = "Druki i sprawozdania finansowe 2017";
    }
}

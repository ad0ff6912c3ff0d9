namespace SprawozdanieProject.Sprawozdanie.Enums
{
    /// <summary>
    /// The identifiers of the statement's forms, as far as 006's importer pairs them.
    /// </summary>
    public static class IdentyfikatoryDrukow
    {
        public const string NrIdentyfikacyjnyDrukuBilans2017_1 = "Bilans2017_1";
    }
}

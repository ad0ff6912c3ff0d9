namespace BazaKontrahentowProject.Entities.Messages
{
    /// <summary>
    /// Komunikaty operacji na liście podmiotów.
    /// </summary>
    public static class SubjectMessages
    {
        public static string ErrorGettingData
        {
            get { return "Błąd pobierania danych podmiotów z bazy."; }
        }
    }
}

namespace BazaKontrahentowProject.Teksty
{
    /// <summary>
    /// Texts of the contractor-database dialogs.
    /// </summary>
    public static class Tekst
    {
        public static string XlsFilter
        {
            get { return "Arkusz Excel (*.xls)|*.xls"; }
        }
    }
}

namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Format zapisu bazy podmiotów.
    /// </summary>
    public enum BazaPodmiotowFormatEksportu
    {
        /// <summary>
        /// Default meaning no export format chosen.
        /// </summary>
        BRAK = 0,
        /// <summary>
        /// Program NordaZo.
        /// </summary>
        NORDAZO = 1,
        /// <summary>
        /// Arkusz Excel.
        /// </summary>
        XLS = 2
    }
}

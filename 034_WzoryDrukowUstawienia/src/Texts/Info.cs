namespace WzoryDrukowUstawienia.Texts
{
    /// <summary>
    /// Texts used in file dialogs.
    /// </summary>
    public static class Info
    {
        /// <summary>
        /// Separates the wildcard patterns of one file-dialog filter.
        /// </summary>
        public const string SeparatorNazwPlikowWildCardsTxt = ";*";
    }
}

namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Rodzaj schematu do prezentowania.
    /// </summary>
    public enum SchemaType
    {
        /// <summary>
        /// FILE is zero, so an unset value means the file schema.
        /// </summary>
        FILE, SERVER, IMPORT
    }
}

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Enum zawierający wartości dla pokazywania załączników
    /// </summary>
    public enum ShowingAttachmentsPanel
    {
        /// <summary>
        /// Numbering starts at 1, so an unset value is 0 and matches none of the members.
        /// </summary>
        SHOW = 1,

        HIDE = 2,

        BASED_ON_LAST_SETTING = 3
    }
}

using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    /// <summary>
    /// Status archiwalności dokumentu
    /// </summary>
    public enum DocumentArchiveStatus
    {
        /// <summary>
        /// NONE is 0, the default of an unset field, and is labelled as all documents.
        /// </summary>
        [Description("wszystkie")]
        NONE = 0,

        [Description("niearchiwalne")]
        NOT_IN_ARCHIVE = 1,

        [Description("archiwalne")]
        IN_ARCHIVE = 2
    }
}

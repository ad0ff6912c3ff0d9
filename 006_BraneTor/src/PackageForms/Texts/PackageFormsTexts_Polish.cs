namespace BraneTor.PackageForms.Texts
{
    /// <summary>
    /// The Polish texts of the package's forms list (their resource class; the texts follow the names).
    /// </summary>
    internal static class PackageFormsTexts_Polish
    {
        /// <summary>
        /// Each getter returns a fixed Polish literal with no culture check. The ToolTip_ entries
        /// label the list's buttons and RelatedFormsHeader titles its section.
        /// </summary>
        internal static string RelatedFormsHeader { get { return "Druki powiązane"; } }
        internal static string ToolTip_AttachForm { get { return "Dołącz druk"; } }
        internal static string ToolTip_Attachments { get { return "Załączniki"; } }
        internal static string ToolTip_ChangeFormOrder { get { return "Zmień kolejność druków"; } }
        internal static string ToolTip_DetachForm { get { return "Odłącz druk"; } }
        internal static string ToolTip_FormDoesntExist { get { return "Druk nie istnieje"; } }
        internal static string ToolTip_FormIsNoLongerAttachment { get { return "Druk nie jest już załącznikiem"; } }
        internal static string ToolTip_RenameForm { get { return "Zmień nazwę druku"; } }
        internal static string ToolTip_ShowForm { get { return "Pokaż druk"; } }
    }
}

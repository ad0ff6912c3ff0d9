namespace BraneTor.PackingFiles.Resources
{
    /// <summary>
    /// The texts of the attachment packing (their resource class, not in the sources); each text after its name.
    /// </summary>
    internal static class Messages
    {
        /// <summary>{0} the archive's size in MB, {1} the limit in MB, {2} the e-declarations program's name, {3} a line break.</summary>
        internal static string ZLChangeAttachmentArchiveMaxSizeMBMessageFormat => "Archiwum załączników ma {0} MB, więcej niż dopuszczalne {1} MB.{3}Zmień załączniki tak, aby archiwum nie przekraczało limitu programu {2}.";
        internal static string PackingMessageTitle => "Pakowanie załączników";
        internal static string PackingMessageContent => "Trwa pakowanie zewnętrznych załączników...";
        internal static string PackingMessageCloseButton => "Przerwij";
    }
}

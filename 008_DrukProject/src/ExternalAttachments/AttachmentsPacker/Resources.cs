namespace DrukProject.ExternalAttachments.AttachmentsPacker
{
    /// <summary>
    /// Messages of the attachments packer.
    /// </summary>
    internal static class Resources
    {
        internal const string ERROR_NO_FILES = "Brak plików do spakowania.";
        internal const string ERROR_THERE_ARE_DUPLIACTE_FILE_NAMES = "Pliki do spakowania mają powtarzające się nazwy.";
        /// <summary>
        /// Ends with a space, and ERROR_AT_CHECK starts with one, so text placed between them stays
        /// separated.
        /// </summary>
        internal const string ERROR_NO_EXIST_FILE = "Nie istnieje plik ";
        internal const string ERROR_AT_CHECK = " (sprawdzanie plików do spakowania).";
        internal const string ERROR_NAME_FILE_CONTAINSFORBIDDEN_PART = "Nazwa pliku zawiera niedozwoloną część:";
        /// <summary>
        /// Separator for joining the messages; the forbidden-part message ends without a space.
        /// </summary>
        internal const string WHITESPACE_SIGN = " ";
        internal const string ERROR_NAME_FILE_CONTAINSFORBIDDEN_PART_CIRCUMSTANCE = "(ta nazwa jest zastrzeżona dla archiwum z załącznikami).";
        internal const string LATE_ABORTION = "Pakowanie przerwano.";
    }
}

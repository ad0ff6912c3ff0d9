namespace WzoryDrukowUstawienia.Entities
{
    /// <summary>
    /// A regular expression that attachment file names must match, and the message shown when one does not.
    /// </summary>
    public class AttachmentFileNamePattern
    {
        public string Pattern { get; set; }

        public string ErrorMessage { get; set; }

        public AttachmentFileNamePattern()
        {
        }

        public AttachmentFileNamePattern(string pattern, string errorMessage)
        {
            Pattern = pattern;
            ErrorMessage = errorMessage;
        }
    }
}

namespace WPFMessages.Enums
{
    /// <summary>
    /// Kind of a message window: decides its buttons and its default title.
    /// </summary>
    public enum WindowType
    {
        /// <summary>Content only (progress log and the like); closed by the close button.</summary>
        Normal,
        Information,
        Warning,
        Error,
        Ok,
        YesNo,
        YesNoCancel,
        /// <summary>Like Normal, for a window that runs its action while the caller goes on.</summary>
        Modeless,
        /// <summary>Like Normal, for a window that blocks the program while its action runs.</summary>
        Blocked
    }
}

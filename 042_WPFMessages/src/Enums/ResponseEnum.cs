namespace WPFMessages.Enums
{
    /// <summary>
    /// The answer a message window gives back. None means the window was closed without one.
    /// </summary>
    public enum ResponseEnum
    {
        None,
        OK,
        Yes,
        No,
        Cancel,
        /// <summary>The sumator's window accepted its result.</summary>
        SumatorOk
    }
}

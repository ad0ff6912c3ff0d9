namespace BraneTor
{
    /// <summary>
    /// The window that opened a subject through the main window's SubjectOpen (the flat-file and account-status
    /// windows); cleared when the subject's window has closed.
    /// </summary>
    public static class StaticWindowInUseFlag
    {
        public static System.Windows.Window CurrentlyActiveWindow { get; set; }
    }
}

namespace WpfHelper
{
    /// <summary>
    /// Help keywords of the program's windows, set with WpfHelper.SetHelpKeyword (006 user account views).
    /// </summary>
    public static class MainWindowHelpConstants
    {
        public const string User_Edition = "User_Edition";
        public const string User_Profile = "User_Profile";
    }
}

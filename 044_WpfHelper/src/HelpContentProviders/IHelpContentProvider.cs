namespace WpfHelper.HelpContentProviders
{
    /// <summary>
    /// Opens the help for a keyword (null or empty: the help's start page).
    /// </summary>
    public interface IHelpContentProvider
    {
        void ShowHelp(string keyword);
    }
}

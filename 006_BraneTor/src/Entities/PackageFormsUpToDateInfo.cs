namespace BraneTor.Entities
{
    /// <summary>
    /// What the main window learns, when it opens a package, about whether its forms are up to date.
    /// </summary>
    public class PackageFormsUpToDateInfo
    {
        public bool IsUpToDate { get; set; }

        public bool ShowMessage { get; set; }
    }
}

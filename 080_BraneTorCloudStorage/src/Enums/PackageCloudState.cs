using System.ComponentModel;

namespace BraneTorCloudStorage.Enums
{
    /// <summary>
    /// The state of a package opened from the cloud, shown before its name in the main window's title; a package as
    /// it was downloaded or saved shows none.
    /// </summary>
    public enum PackageCloudState
    {
        [Description("")]
        Synchronized,
        [Description("[niezapisany w chmurze]")]
        NotSynchronized
    }
}

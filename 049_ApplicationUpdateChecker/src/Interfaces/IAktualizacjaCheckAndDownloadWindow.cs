// ApplicationUpdateChecker (the maker's update checker; not in the sources): the window that is also told when the installer is downloaded.
using ApplicationUpdateChecker.Entities;

namespace ApplicationUpdateChecker.Interfaces
{
    public interface IAktualizacjaCheckAndDownloadWindow : IAktualizacjaCheckWindow
    {
        void OnDownloadInstallerFinished(InstallerInfo info);
    }
}

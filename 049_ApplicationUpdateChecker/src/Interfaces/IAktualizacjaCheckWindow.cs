// ApplicationUpdateChecker (the maker's update checker; not in the sources): the window that is told the result of a version check.
using System.Windows.Threading;
using ApplicationUpdateChecker.Entities;

namespace ApplicationUpdateChecker.Interfaces
{
    /// <summary>
    /// Receives the result of the background version check on its own dispatcher thread.
    /// </summary>
    public interface IAktualizacjaCheckWindow
    {
        Dispatcher Dispatcher { get; }

        void OnCheckForUpdateFinished(AktualizacjaInfo versionInfo);
    }
}

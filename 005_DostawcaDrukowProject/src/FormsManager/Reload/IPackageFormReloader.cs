/*
 * Declares showing package forms at a tab index (optionally active), closing them, and getting
 * their reload info or close decision.
 */
using DrukProject.Entities.Package;

namespace DostawcaDrukowProject.FormsManager.Reload
{
    public interface IPackageFormReloader
    {
        void PackageFormShow(PackageForm packageFormToShow, bool setAsActive, int tabIndex);

        void PackageFormClose(PackageForm packageFormToClose);

        PackageFormReloadInfo PackageFormGetReloadInfo(PackageForm packageForm);

        bool PackageFormShouldBeClosed(PackageForm packageForm);
    }
}

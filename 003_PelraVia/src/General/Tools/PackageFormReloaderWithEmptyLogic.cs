/*
 * Implements IPackageFormReloader with no behaviour: close and show do nothing, reload info is
 * null and no form ever needs closing. Callers must tolerate the null info.
 */
using DostawcaDrukowProject.FormsManager.Reload;
using DrukProject.Entities.Package;

namespace PelraVia.General.Tools
{
    public class PackageFormReloaderWithEmptyLogic : IPackageFormReloader
    {
        public void PackageFormClose(PackageForm packageFormToClose)
        {
        }

        public PackageFormReloadInfo PackageFormGetReloadInfo(PackageForm packageForm)
        {
            return null;
        }

        public bool PackageFormShouldBeClosed(PackageForm packageForm)
        {
            return false;
        }

        public void PackageFormShow(PackageForm packageFormToShow, bool setAsActive, int tabIndex)
        {
        }
    }
}

/*
 * Declares saving a Package with its forms provider, with flags for marking it saved and deleting
 * unneeded files.
 */
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject.Entities.Package;
using StatusOperacji;

namespace DostawcaDrukowProject.Saving
{
    public interface IPackageSaver
    {
        Status SavePackage(Package package, ICalculationsFormsProvider formsProvider, bool markPackageAsSaved, bool deleteUnneededFiles);
    }
}

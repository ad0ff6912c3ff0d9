using DrukProject.Entities.Package;
using StatusOperacji;

namespace DostawcaDrukowProject.Interfaces
{
    /// <summary>
    /// Pozwala na dostęp do formularzy paczki.
    /// </summary>
    public interface IPackageFormsProvider
    {
        /// <summary>
        /// Returns the package's main form that is currently open.
        /// </summary>
        PackageForm GetOpenedMainForm();
    }
}

/*
 * Declares attaching an external package file under a parent form, returning a Status and the main
 * attached form's Guid.
 */
using DrukProject.Entities.Package;
using StatusOperacji;

namespace DostawcaDrukowProject.Interfaces
{
    public interface IPackageFormsManipulator
    {
        /// <summary>
        /// idSerwis defaults to -1 and checkIdSerwis to false, so callers may omit both.
        /// </summary>
        Status AttachPackageFile(Package package, PackageForm parentPackageForm, string pathToExternalPackageFile, out System.Guid mainAttachedPackageFormId, int idSerwis = -1, bool checkIdSerwis = false);
    }
}

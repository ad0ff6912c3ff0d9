/*
 * Declares asynchronous attachment of a form under a parent package form Guid. The form comes
 * either from a container element or from form and version ids, and the result is an
 * AttachPackageFormStatus.
 */
using System;
using System.Threading.Tasks;
using DrukProject.Interfejsy;

namespace DostawcaDrukowProject.Calculations.ManagingPackageForms
{
    public interface IPackageFormsManipulator
    {
        Task<AttachPackageFormStatus> AttachPackageFormAsync(Guid guidOfParentPackageForm, IGeneralFormsContainerRelatedElement formToAttach);

        Task<AttachPackageFormStatus> AttachPackageFormAsync(Guid guidOfParentPackageForm, int formId, int versionId);
    }
}

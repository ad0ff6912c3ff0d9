/*
 * Applies one server-side update record to a package form. It copies the existence and attachment
 * flags, stops early when the form is gone or detached, and rejects online data that lacks
 * positive form and version ids. Otherwise it refreshes the form file, the flags, the names, the
 * service ids and the related forms. Each exit path logs the finish message after the start
 * message, and the result is false only when the ids are invalid or the awaited file update fails.
 * The file update runs before any metadata is copied, so a failed update leaves names, ids and
 * related forms untouched.
 */
using System.Linq;
using System.Threading.Tasks;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsManager.Extensions;
using DostawcaDrukowProject.FormsManager.Texts;
using DostawcaDrukowProject.FormsManager.Update;
using DostawcaDrukowProject.Interfaces;
using DrukProject.Entities.Package;
using StatusOperacji.Interfaces;
using WzoryDrukowWebService.DrukiWebService;

// ReSharper disable once CheckNamespace
namespace DostawcaDrukowProject.FormsManager
{
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        private async Task<bool> UpdatePackageFormInfoFromOnlineFormDataAsync(Package package,
            ICalculationsFormsProvider formsProvider, 
            IStatusLoggerWithSummary logger,
            PackageFormUpdateInfo packageFormUpdateInfo,
            bool licenseIsCommercial)
        {
            var updateResult = true;
            PackageForm packageForm = packageFormUpdateInfo.PackageForm;
            DrukPaczkaInfo drukPaczkaInfo = packageFormUpdateInfo.DrukPaczkaInfo;
            logger.Log(true, FormsManagerTexts.ProcessingPackageFormInfoFromServerInProgress);

            // Copied before the checks below, so a removed or detached form is marked even though
            // nothing else about it is updated.
            packageForm.DoesntExist = packageFormUpdateInfo.FormDoesntExist;
            packageForm.NoLongerAttachment = packageFormUpdateInfo.NoLongerAttachment;

            // A missing or detached form keeps no related forms; this path still counts as success
            // and returns true.
            if (packageForm.DoesntExist || packageForm.NoLongerAttachment)
            {
                if (packageForm.RelatedForms != null && packageForm.RelatedForms.Any())
                    packageForm.RelatedForms.Clear();
                logger.Log(true, FormsManagerTexts.ProcessingPackageFormInfoFromServerHasFinished);
                return updateResult;
            }

            // An id of zero or below means the online data is unusable; returning false here skips
            // every later change.
            if (drukPaczkaInfo.DrukPaczka.IdDruk <= 0 || drukPaczkaInfo.DrukPaczka.IdWersja <= 0)
            {
                updateResult = false;
                logger.Log(false, FormsManagerTexts.ErrorMissingIdDrukIdWersjaInOnlineFormData);
                logger.Log(true, FormsManagerTexts.ProcessingPackageFormInfoFromServerHasFinished);
                return updateResult;
            }

            // Only a changed file or a new form or time version triggers the awaited file update,
            // and its false result stops the rest.
            if (packageFormUpdateInfo.FormFileHasChanged || packageFormUpdateInfo.NewFormOrTimeVersion)
            {
                updateResult = await UpdatePackageForm(drukPaczkaInfo, logger, package, packageForm,
                    formsProvider, licenseIsCommercial);
                if (updateResult == false)
                {
                    logger.Log(true, FormsManagerTexts.ProcessingPackageFormInfoFromServerHasFinished);
                    return updateResult;
                }
            }

            // If both the appeared and disappeared flags are set, the disappeared check runs
            // second and wins, leaving false; the information flags below behave the same way.
            if (packageFormUpdateInfo.FillInExamplesHaveAppeard)
                packageForm.HasFillInExamples = true;
            if (packageFormUpdateInfo.FillInExamplesHaveDisappeard)
                packageForm.HasFillInExamples = false;

            if (packageFormUpdateInfo.InformationsAboutFormHaveAppeard)
                packageForm.HasInformationsAboutForm = true;
            if (packageFormUpdateInfo.InformationsAboutFormHaveDisappeard)
                packageForm.HasInformationsAboutForm = false;

            if (packageFormUpdateInfo.NameHasChanged || packageFormUpdateInfo.NewFormOrTimeVersion)
            {
                packageForm.NazwaSkrocona = drukPaczkaInfo.DrukPaczka.NazwaSkrocona;
                packageForm.NazwaPelna = drukPaczkaInfo.DrukPaczka.NazwaPelna;
            }

            // Service ids are overwritten only for a new form or time version, not for a file or
            // name change alone.
            if (packageFormUpdateInfo.NewFormOrTimeVersion)
            {
                packageForm.IdDrukSerwis = drukPaczkaInfo.DrukPaczka.IdDruk;
                packageForm.IdWersjaSerwis = drukPaczkaInfo.DrukPaczka.IdWersja;
            }

            if (packageFormUpdateInfo.RelatedFormsHaveChanged || packageFormUpdateInfo.NewFormOrTimeVersion)
            {
                // The list is cleared and rebuilt rather than merged, so related forms dropped on
                // the server also vanish locally; a null or empty server list leaves no related
                // forms.
                if (packageForm.RelatedForms != null && packageForm.RelatedForms.Any())
                    packageForm.RelatedForms.Clear();

                if (drukPaczkaInfo.DrukPaczka.DrukiPowiazane != null &&
                    drukPaczkaInfo.DrukPaczka.DrukiPowiazane.Any())
                {
                    DrukPowiazany[] drukPowiazany = drukPaczkaInfo.DrukPaczka.DrukiPowiazane;
                    foreach (var d in drukPowiazany)
                    {
                        packageForm.RelatedForms.Add(d.ToRelatedForm());
                    }
                }
            }

            logger.Log(true, FormsManagerTexts.ProcessingPackageFormInfoFromServerHasFinished);
            return updateResult;
        }
    }
}

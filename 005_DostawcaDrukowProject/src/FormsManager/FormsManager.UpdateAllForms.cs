/*
 * Updates each form of a package from online form data while keeping its on-screen state. Forms
 * the reloader says should be closed are closed before the update and shown again afterwards, in
 * their saved tab and active state. Progress and results go to the logger, and a failure in one
 * form is logged without stopping the others.
 */
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.FormsManager.Update;
using DostawcaDrukowProject.Interfaces;
using DrukProject.Entities.Package;
using StatusOperacji.Interfaces;
using WzoryDrukowWebService;
using System;
using System.Linq;
using System.Threading.Tasks;
using DostawcaDrukowProject.FormsManager.Texts;

namespace DostawcaDrukowProject.FormsManager
{
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        

        /// <summary>
        /// Start and finish are logged even when there is nothing to update, because a null or
        /// empty update collection skips the loop entirely.
        /// </summary>
        public async Task UpdatePackageFormsAsync(

            IStatusLoggerWithSummary logger,
            PackageUpdateInfo packageUpdateInfo,
            Package package,
            ICalculationsFormsProvider formsProvider,
            IPackageFormReloader packageFormReloader,
            bool licenseIsCommercial)
        {
            logger.Log(true, FormsManagerTexts.UpdatingPackageFormsInProgress);

            if (packageUpdateInfo != null && packageUpdateInfo.UpdateInfoCollection != null && packageUpdateInfo.UpdateInfoCollection.Any())
            {
                foreach (PackageFormUpdateInfo formUpdateInfo in packageUpdateInfo.UpdateInfoCollection)
                {
                    // This is evaluated over the whole collection, not the current form: if any
                    // entry has a changed file or is a new form or time version, every form in the
                    // loop takes the close-and-reshow path.
                    bool formFileHasChanged = packageUpdateInfo.UpdateInfoCollection != null
                        && packageUpdateInfo.UpdateInfoCollection.Any()
                        && packageUpdateInfo.UpdateInfoCollection.Any(x => x.FormFileHasChanged || x.NewFormOrTimeVersion);
                    PackageFormReloadInfo packageFormReloadInfo = null;

                    if (formFileHasChanged && packageFormReloader.PackageFormShouldBeClosed(formUpdateInfo.PackageForm))
                    {
                        // Reload info is taken before closing because it records the tab index and
                        // active state needed to show the form again in the finally block.
                        packageFormReloadInfo = packageFormReloader.PackageFormGetReloadInfo(formUpdateInfo.PackageForm);
                        packageFormReloader.PackageFormClose(formUpdateInfo.PackageForm);
                    }

                    try
                    {
                        try
                        {
                            logger.Log(true, FormsManagerTexts.UpdatingInfoAboutPackageFormInProgress(formUpdateInfo.PackageForm.NameToDisplay));

                            // A false result means the form was not updated; it is logged as an
                            // error but does not end the loop.
                            bool formReloaded = await this.UpdatePackageFormInfoFromOnlineFormDataAsync(
                                package,
                                formsProvider,
                                logger,
                                formUpdateInfo,
                                licenseIsCommercial);

                            if (formReloaded)
                            {
                                logger.Log(true, FormsManagerTexts.UpdatingInfoAboutPackageFormHasFinished(formUpdateInfo.PackageForm.NameToDisplay));
                            }
                            else
                            {
                                logger.Log(false, FormsManagerTexts.ErrorFormHasNotBeenUpdated(formUpdateInfo.PackageForm.NameToDisplay));
                            }
                        }
                        catch (Exception e)
                        {
                            // Only the message is logged, so the remaining forms are still
                            // processed; exceptions from the reloader calls made before this try
                            // are not caught here.
                            logger.Log(false, e.Message);
                        }
                    }
                    finally
                    {
                        if (formFileHasChanged)
                        {
                            if (packageFormReloader.PackageFormShouldBeClosed(formUpdateInfo.PackageForm))
                            {
                                packageFormReloader.PackageFormClose(formUpdateInfo.PackageForm);
                            }

                            // Reload info exists only when the form was closed before the update,
                            // so a form that was never closed is not shown here.
                            if (packageFormReloadInfo != null)
                            {
                                packageFormReloader.PackageFormShow(
                                    formUpdateInfo.PackageForm,
                                    packageFormReloadInfo.SetAsActive,
                                    packageFormReloadInfo.TabPageIndex);
                            }
                        }
                    }
                }
            }

            logger.Log(true, FormsManagerTexts.UpdatingPackageFormsHasFinished);
        }
    }
}

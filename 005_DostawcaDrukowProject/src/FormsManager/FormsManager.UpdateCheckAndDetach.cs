/*
 * Checks whether the server offers a newer version of a package's forms, and detaches a form
 * together with all its nested forms from a package. The update check gets package info from the
 * server and builds a PackageUpdateInfo from it. It reports the result through an out flag and a
 * Status. Detaching builds a list of child and parent pairs, then unlinks and clears each child in
 * list order, reporting progress and errors through the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrukProject.Entities.Package;
using Nordazo.FileSystemTools;
using Nordazo.PackageConverter;
using StatusOperacji;
using StatusOperacji.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Texts;
using FileLockerProject;

using System.ServiceModel;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.ExternalAttachments.Entities;
using System.Threading.Tasks;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using ExceptionExtensionProject;
using WzoryDrukowWebService.DrukiWebService;
using DrukProject.Entities.Package.Helpers;

namespace DostawcaDrukowProject.FormsManager
{
    /// <summary>
    /// Klasa zarządzająca operacjami na plikach paczki.
    /// Umożliwia między innymi:
    /// * dodawanie plików w postaci złącza do paczki, 
    /// * zapisywanie danych ze złącza w paczce do pliku na dysku
    /// </summary>
    public partial class FormsManager : IDocumentServerInfoProvider, IPackageFormsManipulator
    {
        /// <summary>
        /// metoda przeznaczona tylko dla wzorów drukowych 1.0. 
        /// Używana do sprawdzenia, czy jest dostępna aktualizacja 
        /// dla danego złącza.
        /// </summary>
        /// <param name="package">złącze, którego aktualność ma być sprawdzona</param>
        /// <param name="logger">logger</param>
        /// <returns>status operacji</returns>
        public Status CheckIfThereIsPackageUpdate(Package package, IStatusLoggerWithSummary logger, out bool needsToBeUpdated)
        {
            // The status starts as successful and only a caught exception turns it into a failure,
            // so a missing or negative server answer still returns success.
            Status status = new Status(true);
            // The out flag is set before the try block so the caller gets false even when an
            // exception is caught.
            needsToBeUpdated = false;
            try
            {
                PackageUpdateInfo updateInfo = null;
                DrukiPaczkaInfo paczkaInfo = GetFormsInfoFromServer(package, logger);
                // A null answer or a false Status from the server is treated as "no update": the
                // flag stays false and the status stays successful.
                if (paczkaInfo != null && paczkaInfo.Status)
                {
                    updateInfo = new PackageUpdateInfo();
                    updateInfo.GeneratePackageUpdateInfo(package, paczkaInfo);
                    // The flag becomes true only when at least one update entry was generated; a
                    // null or empty collection leaves it false.
                    if (updateInfo.UpdateInfoCollection != null && updateInfo.UpdateInfoCollection.Any())
                    {
                        needsToBeUpdated = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is turned into the status message instead of being rethrown, so
                // callers must check Success.
                status.Success = false;
                status.Message = ExceptionExtension.ErrorInfo(exception);
            }
            return status;
        }

        public async Task<bool> CheckIfUpoUpdateIsAvailableAsync(Package upoPackage)
        {

            return true;
        }

        public async Task<DownloadFromServerResult> PackageDownloadFromServer(DocumentType documentType, int? idDocument, string wersjaDokumentu)
        {
            return default;
        }

        public async Task DetachFormFromPackageAsync(
       PackageForm parentForm,
       PackageForm formToDetach,
       IStatusLoggerWithSummary logger
   )
        {
            await TaskEx.Delay(1);

            // Sprawdzenie, czy dane wejściowe są spójne
            if (parentForm == null)
            {
                // A null argument is logged as a failure and the method returns without changing
                // any form or throwing.
                logger.Log(false, FormsManagerTexts.ErrorNullParentFormWhenDetaching);
                return;
            }

            if (formToDetach == null)
            {
                logger.Log(false, FormsManagerTexts.ErrorNullAttachedFormWhenDetaching);
                return;
            }

            try
            {
                // The requested form is paired with the parent given by the caller and placed
                // first, so it is unlinked before its descendants.
                List<ParentChildPackageFormPair> formsToDetachWithParent =
                new List<ParentChildPackageFormPair>()
                {
                new ParentChildPackageFormPair(formToDetach,parentForm)
                };

                if (formToDetach.PackageForms != null && formToDetach.PackageForms.Any())
                {
                    // Each descendant is paired with its own parent, so every level of the subtree
                    // gets the same unlinking and clearing below.
                    formsToDetachWithParent.AddRange(formToDetach.GetAllChildrenWithParent());
                }

                foreach (ParentChildPackageFormPair formWithParentForDetaching in formsToDetachWithParent)
                {
                    logger.Log(true, FormsManagerTexts.DetachingFormIsInProgress(formWithParentForDetaching.ChildForm.NameToDisplay));
                    // Each child is removed from its own parent's collection, so a descendant is
                    // unlinked from a form that is itself being detached.
                    formWithParentForDetaching.ParentForm.PackageForms.Remove(formWithParentForDetaching.ChildForm);

                    //wyczyszczenie katalogu z plikami z dołączonego złącza: zawsze przy przyłączaniu złącza
                    //do paczki musi być wybrany katalog. Złącze o pustym polu "nazwa" 
                    //i pustym katalogu z plikami można traktować jako odłączone
                    if (formWithParentForDetaching.ChildForm.RelatedForms != null && formWithParentForDetaching.ChildForm.RelatedForms.Any())
                    {
                        formWithParentForDetaching.ChildForm.RelatedForms.Clear();
                    }
                    // This runs for every pair, so descendants lose their subdirectory as well as
                    // the top form.
                    formWithParentForDetaching.ChildForm.SubdirectoryWithFiles = string.Empty;
                    logger.Log(true, FormsManagerTexts.FormHasBeenDetached);
                }
            }
            catch (System.Exception exception)
            {
                // Only the exception message is logged; pairs handled before the failure stay
                // detached.
                logger.Log(false, exception.Message);
            }
        }
    }
}

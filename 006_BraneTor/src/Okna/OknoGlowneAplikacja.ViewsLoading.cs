/*
 * Runs the attach and detach of package forms inside modal message windows whose text block serves
 * as the progress log. Attaching goes through AttachRelatedForms, which hands
 * AttachRelatedFormsAndCheckForUpdates one window as both progress and message window. That method
 * attaches one form, or one per form of a source package with its data copied across, and then
 * checks the current package for form updates. The status logger's ThereWasError flag steers each
 * later step: once it is set, further copies are skipped, the window stays open for reading and
 * the update check is never reached. Detaching first settles unsaved changes and then runs
 * DetachPackageFormFromParent in its own window.
 */
#region Namespace importations
using System;
using System.IO;
using System.Linq;

using StatusOperacji;

using DrukProject.Entities.Package;
using DrukProject.Import;
using DrukProject.Interfejsy;

using DostawcaDrukowProject.FormsManager.Texts;
using DostawcaDrukowProject.FormsManager.Update;

using WzoryDrukowMechanizmy.Loggers;

using WPFMessages.Windows;
#endregion

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja
    {
        /// <summary>
        /// Becomes true when the update check finds updates but auto-apply is turned off in the
        /// general user settings, so those updates are left pending instead of applied.
        /// </summary>
        private bool packageFormsUpdatesWaiting = false;

        /// <summary>
        /// Attaches the related form to the package form (copying the data of the given package's
        /// forms when asked) inside a modal message window whose text block is the progress log; the
        /// window can be closed once the attach has finished.
        /// </summary>
        private void AttachRelatedForms(IGeneralFormsContainerRelatedElement relatedElement, PackageForm packageForm, bool copyDataFromPackageForms, Package package)
        {
            var textBlock = WPFMessages.Entities.MessageCore.GenerateTextBlock(true);
            var parameters = new WPFMessages.Entities.MessageParameters { OwnerWindow = this, Title = BraneTor.Teksty.PackageForms.TitleOfWindowWhenAttachingForm, MessageContent = textBlock, AllowToClose = false };
            MessageWindow window = null;
            // The lambda captures the variable window rather than its current null value, so it
            // uses the instance assigned on the next line; that one window is passed as both
            // progress and message window, and checkAllPackageForms is false.
            parameters.ActionToPerform = () => AttachRelatedFormsAndCheckForUpdates(copyDataFromPackageForms, package, relatedElement, packageForm, false, window, window, new TextBlockStatusLogger(textBlock));
            window = new MessageWindow(parameters);
            window.ShowDialog();
        }

        /// <summary>
        /// The forms panel asks to detach a form: unsaved changes are settled first, then the form is
        /// detached inside a modal message window whose text block is the progress log.
        /// </summary>
        private void PackageFormsContainer_DetachPackageFormEvent(object sender, BraneTor.PackageForms.Events.DetachPackageFormFromParentEventArgs e)
        {
            // When the save-and-continue question returns false, nothing is detached and no window
            // opens.
            if (!SaZmianyPytanieZapiszOrazKontynuacja(BraneTor.Teksty.PackageForms.QuestionDetachPackageForm, true))
                return;
            var textBlock = WPFMessages.Entities.MessageCore.GenerateTextBlock(true);
            var parameters = new WPFMessages.Entities.MessageParameters { OwnerWindow = this, Title = BraneTor.Teksty.PackageForms.TitleOfWindowWhenDetachingForm, MessageContent = textBlock, AllowToClose = false };
            MessageWindow window = null;
            // Captures window the same way as in AttachRelatedForms; the parameters object is
            // handed over as well.
            parameters.ActionToPerform = () => DetachPackageFormFromParent(e, new TextBlockStatusLogger(textBlock), parameters, window);
            window = new MessageWindow(parameters);
            window.ShowDialog();
        }

        /// <summary>
        /// Being async void, it gives the window's action no task to await, so its outcome reaches
        /// the user through statusLogger, the window and the flags it sets.
        /// </summary>
        private async void AttachRelatedFormsAndCheckForUpdates(bool copyDataFromPackageForms, Package package, IGeneralFormsContainerRelatedElement relatedElement, PackageForm packageForm, bool checkAllPackageForms, MessageWindow progressWindow, MessageWindow messageWindow, TextBlockStatusLogger statusLogger)
        {
            PackageForm attachedForm = null;
            PackageUpdateInfo updateInfo = null;

            try
            {
                if (copyDataFromPackageForms)
                {
                    // Each form of the source package gets its own newly attached form in
                    // AktualnyPakiet, attached with the same packageForm and relatedElement.
                    // Example: with three source forms where the second copy fails, the second
                    // attached form is detached again, the error is logged, and the third is
                    // skipped by the ThereWasError check.
                    foreach (PackageForm sourceForm in package.GetPackageForms())
                    {
                        if (statusLogger.ThereWasError)
                            continue;

                        attachedForm = await _formsManager.AttachForm(AktualnyPakiet, packageForm, relatedElement, DostawcaDrukow, statusLogger, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjna);
                        // The new form is closed before the copy below writes to its configuration
                        // file.
                        _formsManager.PackageFormClose(this, attachedForm);

                        statusLogger.Log(true, FormsManagerTexts.CopyingDataBetweenFormsInProgress);
                        // Data moves between the configuration files in each form's extracted
                        // folder, from the source form in package to the attached form in
                        // AktualnyPakiet.
                        Status copyStatus = _formsManager.CopyDataBetweenForms(DostawcaDrukow, Path.Combine(package.GetPathToExtractedFormFolder(sourceForm), WzoryDrukowUstawienia.Ustawienia.PlikKonfiguracyjny), Path.Combine(AktualnyPakiet.GetPathToExtractedFormFolder(attachedForm), WzoryDrukowUstawienia.Ustawienia.PlikKonfiguracyjny), _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjna, new ParametryPrzenoszeniaDanych { CelPrzenoszenia = CelPrzenoszeniaDanych.PRZENOSZENIE_DANYCH });
                        if (copyStatus.Success)
                        {
                            statusLogger.Log(true, FormsManagerTexts.CopyingDataBetweenFormsHasFinished);
                            // On success the attached form is flagged to reload calculations and
                            // repack all files, takes over the source form's display name and
                            // fill-in-examples setting, and then PrzeliczWszystkieDruki runs on
                            // DostawcaDrukow.
                            attachedForm.CalculationsNeedToBeLoaded = true;
                            attachedForm.PackAllFiles = true;
                            attachedForm.UserFriendlyName = sourceForm.UserFriendlyName;
                            attachedForm.DontShowFillInExamplesNotification = sourceForm.DontShowFillInExamplesNotification;
                            DostawcaDrukow.PrzeliczWszystkieDruki();
                        }
                        else
                        {
                            // The form just attached is detached again before the copy error is
                            // logged.
                            if (attachedForm != null)
                            {
                                await _formsManager.DetachFormFromPackageAsync(packageForm, attachedForm, statusLogger);
                            }
                            statusLogger.Log(false, copyStatus.Message, copyStatus.Details);
                        }
                    }
                }
                else
                {
                    attachedForm = await _formsManager.AttachForm(AktualnyPakiet, packageForm, relatedElement, DostawcaDrukow, statusLogger, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjna);
                }
                // Closing is allowed on both the normal and the exception path, so the user can
                // dismiss the window after reading an error.
                progressWindow.AllowToClose = true;
            }
            catch (Exception ex)
            {
                progressWindow.AllowToClose = true;
                statusLogger.Log(false, ex.Message);
            }

            // With an error logged, a summary line is added and the method returns with the window
            // left open, skipping the update check.
            if (statusLogger.ThereWasError)
            {
                statusLogger.Log(false, BraneTor.Teksty.PackageForms.ErrorSummaryAfterAttachingForm);
                return;
            }

            // The update check covers the whole current package, runs without cancellation and
            // writes to the same log.
            updateInfo = await _packageFormsUpdateHelper.ActionToCheckForUpdateInForeground(AktualnyPakiet, System.Threading.CancellationToken.None, statusLogger);
            // Found updates are applied at once, with the progress window no longer topmost,
            // unless auto-apply is turned off, in which case they are only marked as waiting.
            if (updateInfo?.UpdateInfoCollection?.Any() == true)
            {
                if (!((KonfiguracjaUzytkownikaProjekt.UstawieniaOgolne)_konfiguracjaUzytkownika.Ogolne).TurnOffAutoApplyPackageFormsUpdate)
                {
                    progressWindow.Topmost = false;
                    await _packageFormsUpdateHelper.ApplyUpdateInfoWithoutWindow(AktualnyPakiet, DostawcaDrukow, updateInfo, statusLogger);
                }
                else
                {
                    packageFormsUpdatesWaiting = true;
                }
            }

            if (!((KonfiguracjaUzytkownikaProjekt.UstawieniaOgolne)_konfiguracjaUzytkownika.Ogolne).TurnOffLogView)
            {
                // The no-updates line needs a result whose collection is null or empty; a null
                // result writes nothing.
                if (updateInfo != null && (updateInfo.UpdateInfoCollection == null || !updateInfo.UpdateInfoCollection.Any()))
                {
                    statusLogger.Log(true, BraneTor.Teksty.PackageForms.UpdateInfoNoUpdatesAvailable);
                }
            }

            // An error raised while applying updates keeps the window open; otherwise it closes by
            // itself once everything has finished.
            if (!statusLogger.ThereWasError)
            {
                if (messageWindow != null)
                {
                    messageWindow.Close();
                }
            }
        }
    }
}

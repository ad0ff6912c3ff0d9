/*
 * Supplies the user-facing text for form detaching, attaching, conversion, updating, data copying
 * and package-file attaching by reading strings from the project's Resources class. Most members
 * are getters that return one resource unchanged. A few methods take a form name and insert it
 * into a resource template with string.Format. One getter joins two resources into a single
 * message. Nothing is cached or stored here: every access reads the resource again, and the class
 * holds no state of its own.
 */
using System;
using DostawcaDrukowProject.Properties;

namespace DostawcaDrukowProject.FormsManager.Texts
{
    /// <summary>
    /// Has only static members and no instance state, so callers use it as
    /// FormsManagerTexts.Member; being abstract, it is never created directly.
    /// </summary>
    public abstract class FormsManagerTexts
    {
        /// <summary>
        /// string.Format puts formName in place of {0} in the template. For a template such as
        /// "Detaching {0}..." and formName "Invoice", the result is "Detaching Invoice...". A null
        /// formName becomes an empty string. A template that refers to {1} or higher throws
        /// FormatException, because only one argument is passed.
        /// </summary>
        public static string DetachingFormIsInProgress(string formName)
        {
            return string.Format
            (
                Resources.DetachingFormIsInProgress,
                formName
            );
        }

        /// <summary>
        /// Except for the joined message further down, each member reads the resource whose name
        /// matches its own. A renamed or removed resource property therefore fails compilation here
        /// rather than at run time.
        /// </summary>
        public static string FormHasBeenDetached
        {
            get { return Resources.FormHasBeenDetached; }
        }
        public static string ErrorNullAttachedFormWhenDetaching
        {
            get { return Resources.ErrorNullAttachedFormWhenDetaching; }
        }
        public static string ErrorNullParentFormWhenDetaching
        {
            get { return Resources.ErrorNullParentFormWhenDetaching; }
        }

        /// <summary>
        /// Uses the same single-argument formatting as the detaching message, so the template may
        /// use only {0}.
        /// </summary>
        public static string AttachingFormIsInProgress(string formName)
        {
            return string.Format
            (
                Resources.AttachingFormIsInProgress,
                formName
            );
        }

        public static string GettingFormInfoFromServer
        {
            get { return Resources.GettingFormInfoFromServer; }
        }
        public static string FormHasBeenAttached
        {
            get { return Resources.FormHasBeenAttached; }
        }
        public static string FormHasNotBeenAttached
        {
            get { return Resources.FormHasNotBeenAttached; }
        }
        public static string ErrorTryingToAttachNonExistentRelatedForm
        {
            get { return Resources.ErrorTryingToAttachNonExistentRelatedForm; }
        }
        public static string ErrorGettingFormInfo
        {
            get { return Resources.ErrorGettingFormInfo; }
        }
        public static string ErrorRelatedFormIsAttachedMaximumNumberOfTimes
        {
            get { return Resources.ErrorRelatedFormIsAttachedMaximumNumberOfTimes; }
        }
        public static string ErrorNullRelatedFormWhenAttaching
        {
            get { return Resources.ErrorNullRelatedFormWhenAttaching; }
        }
        public static string ErrorNullParentFormWhenAttaching
        {
            get { return Resources.ErrorNullParentFormWhenAttaching; }
        }

        public static string ErrorAddingPackageForm
        {
            get { return Resources.ErrorAddingPackageForm; }
        }
        /// <summary>
        /// Builds one message from two resources, with the last paragraph placed on its own line
        /// after the main text.
        /// </summary>
        public static string ErrorUpdatingPackageFormFileNeedHigherAppVersion
        {
            get
            {
                // hyperlink starts as the main paragraph and is reused below to hold the joined
                // result.
                string hyperlink = Resources.ErrorUpdatingPackageFormFileNeedHigherAppVersion;
                // Environment.NewLine depends on the platform: "\r\n" on Windows and "\n" on
                // Unix-like systems.
                string _newline = Environment.NewLine;
                string lastPars = Resources.ErrorUpdatingPackageFormFileNeedHigherAppVersionLastParagraph;
                // The order is fixed: the main text comes first, then the line break, then the
                // last paragraph. For example, with "A" and "B" the result on Windows is "A\r\nB".
                hyperlink = hyperlink + _newline + lastPars;
                return hyperlink;
            }
        }
        public static string ErrorNullPackageWhenAttaching
        {
            get { return Resources.ErrorNullPackageWhenAttaching; }
        }

        public static string FormFileIsBeeingConverted
        {
            get { return Resources.FormFileIsBeeingConverted; }
        }
        public static string ErrorReplacingFileAfterConversion
        {
            get { return Resources.ErrorReplacingFileAfterConversion; }
        }
        public static string ErrorCannotContinueDueToConversionErrors
        {
            get { return Resources.ErrorCannotContinueDueToConversionErrors; }
        }
        public static string ErrorCreatingDirectoryForPackageFormNewFiles
        {
            get { return Resources.ErrorCreatingDirectoryForPackageFormNewFiles; }
        }
        public static string ErrorCopyingPackageFormNewFiles
        {
            get { return Resources.ErrorCopyingPackageFormNewFiles; }
        }

        /// <summary>
        /// This and the next method are the start and finish messages for updating one form's
        /// information. Both insert formName at {0} in the same way.
        /// </summary>
        public static string UpdatingInfoAboutPackageFormInProgress(string formName)
        {
            return string.Format
            (
                Resources.UpdatingInfoAboutPackageFormInProgress,
                formName
            );
        }
        public static string UpdatingInfoAboutPackageFormHasFinished(string formName)
        {
            return string.Format
            (
                Resources.UpdatingInfoAboutPackageFormHasFinished,
                formName
            );
        }
        public static string ProcessingPackageFormInfoFromServerInProgress
        {
            get { return Resources.ProcessingPackageFormInfoFromServerInProgress; }
        }
        public static string ProcessingPackageFormInfoFromServerHasFinished
        {
            get { return Resources.ProcessingPackageFormInfoFromServerHasFinished; }
        }
        /// <summary>
        /// Inserts formName into the error template. A null name leaves the {0} position empty
        /// instead of throwing.
        /// </summary>
        public static string ErrorFormHasNotBeenUpdated(string formName)
        {
            return string.Format
            (
                Resources.ErrorFormHasNotBeenUpdated,
                formName
            );
        }
        public static string ErrorMissingIdDrukIdWersjaInOnlineFormData
        {
            get { return Resources.ErrorMissingIdDrukIdWersjaInOnlineFormData; }
        }
        public static string DownloadingFormFileFromServer
        {
            get { return Resources.DownloadingFormFileFromServer; }
        }
        public static string DownloadingFormFileFromServerHasFinished
        {
            get { return Resources.DownloadingFormFileFromServerHasFinished; }
        }
        /// <summary>
        /// Behaves the same as the one-line getters; only the body layout differs.
        /// </summary>
        public static string ProcessingDownloadedFormFile
        {
            get
            {
                return Resources.ProcessingDownloadedFormFile;
            }
        }

        public static string UpdateInfoWindowHeader
        {
            get { return Resources.UpdateInfoWindowHeader; }
        }
        public static string UpdateInfoWindowHeaderDisplayedBeforeOpeningForm
        {
            get { return Resources.UpdateInfoWindowHeaderDisplayedBeforeOpeningForm; }
        }
        public static string UpdatingPackageFormsInProgress
        {
            get { return Resources.UpdatingPackageFormsInProgress; }
        }
        public static string UpdatingPackageFormsHasFinished
        {
            get { return Resources.UpdatingPackageFormsHasFinished; }
        }

        public static string ErrorWhileCopyingDataBetweenForms
        {
            get { return Resources.ErrorWhileCopyingDataBetweenForms; }
        }
        public static string ErrorCopyingDataBetweenForms_MissingSourceFormFile
        {
            get { return Resources.ErrorCopyingDataBetweenForms_MissingSourceFormFile; }
        }
        public static string ErrorCopyingDataBetweenForms_MissingDestinationFormFile
        {
            get { return Resources.ErrorCopyingDataBetweenForms_MissingDestinationFormFile; }
        }
        public static string ErrorCopyingDataBetweenForms_CreatingSourceFormObject
        {
            get { return Resources.ErrorCopyingDataBetweenForms_CreatingSourceFormObject; }
        }
        public static string ErrorCopyingDataBetweenForms_CreatingDestinationFormObject
        {
            get { return Resources.ErrorCopyingDataBetweenForms_CreatingDestinationFormObject; }
        }
        public static string ErrorCopyingDataBetweenForms_MissingImportFormula
        {
            get { return Resources.ErrorCopyingDataBetweenForms_MissingImportFormula; }
        }

        public static string Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory
        {
            get { return Resources.Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory; }
        }
        public static string Error_AttachingPackageFile_NoExternalPackageFile
        {
            get { return Resources.Error_AttachingPackageFile_NoExternalPackageFile; }
        }
        public static string Error_AttachingPackageFile_CreatingAttachedPAckageObject
        {
            get { return Resources.Error_AttachingPackageFile_CreatingAttachedPAckageObject; }
        }
        public static string Error_AttachingPackageFile_ImportingPackageObject
        {
            get { return Resources.Error_AttachingPackageFile_ImportingPackageObject; }
        }
        public static string Error_AttachingPackageFile_NoPackageForms
        {
            get { return Resources.Error_AttachingPackageFile_NoPackageForms; }
        }
        public static string Error_AttachingPackageFile_ExternalFormMustHaveNewFormat
        {
            get { return Resources.Error_AttachingPackageFile_ExternalFormMustHaveNewFormat; }
        }
        public static string Error_AttachingPackageFile_CheckingFileStructure
        {
            get { return Resources.Error_AttachingPackageFile_CheckingFileStructure; }
        }
        public static string Error_AttachingPackageFile_ExternalFormCanNotAttach
        {
            get { return Resources.Error_AttachingPackageFile_ExternalFormCanNotAttach; }
        }

        /// <summary>
        /// This getter and the next are internal, so only code in the same assembly can see them.
        /// Every other member in the class is public.
        /// </summary>
        internal static string FormBecameOutOfDate
        {
            get { return Resources.FormBecameOutOfDate; }
        }
        internal static string FormBecameUpToDate
        {
            get { return Resources.FormBecameUpToDate; }
        }
        public static string UpdateInfoFormDoesntExist
        {
            get { return Resources.UpdateInfoFormDoesntExist; }
        }
        public static string UpdateInfoFormFileHasChanged
        {
            get { return Resources.UpdateInfoFormFileHasChanged; }
        }
        public static string UpdateInfoNameHasChanged
        {
            get { return Resources.UpdateInfoNameHasChanged; }
        }
        public static string UpdateInfoNewFormOrTimeVersion
        {
            get { return Resources.UpdateInfoNewFormOrTimeVersion; }
        }
        public static string UpdateInfoRelatedFormsHaveChanged
        {
            get { return Resources.UpdateInfoRelatedFormsHaveChanged; }
        }
        public static string UpdateInfoFillInExamplesHaveAppeard
        {
            get { return Resources.UpdateInfoFillInExamplesHaveAppeard; }
        }
        public static string UpdateInfoFillInExamplesHaveDisappeard
        {
            get { return Resources.UpdateInfoFillInExamplesHaveDisappeard; }
        }
        public static string InformationsAboutFormHaveAppeard
        {
            get { return Resources.InformationsAboutFormHaveAppeard; }
        }
        public static string InformationsAboutFormHaveDisappeard
        {
            get { return Resources.InformationsAboutFormHaveDisappeard; }
        }
        public static string UpdateInfoNonExistentFormHasAppeard
        {
            get { return Resources.UpdateInfoNonExistentFormHasAppeard; }
        }
        public static string UpdateInfoNoLongerAttachment
        {
            get { return Resources.UpdateInfoNoLongerAttachment; }
        }
        public static string UpdateInfoNoLongerAttachmentFixed
        {
            get { return Resources.UpdateInfoNoLongerAttachmentFixed; }
        }

        public static string CopyingDataBetweenFormsHasFinished
        {
            get { return Resources.CopyingDataBetweenFormsHasFinished; }
        }
        public static string CopyingDataBetweenFormsInProgress
        {
            get { return Resources.CopyingDataBetweenFormsInProgress; }
        }

        public static string BladSerwerBrakPolaczenia
        {
            get { return Resources.BladSerwerBrakPolaczenia; }
        }
        public static string Error_AttachingPackageFile
        {
            get { return Resources.Error_AttachingPackageFile; }
        }
        public static string Error_AttachingPackageFile_MainPackageFormWrongIdSerwis
        {
            get { return Resources.Error_AttachingPackageFile_MainPackageFormWrongIdSerwis; }
        }
        public static string ErrorCopyingDataBetweenForms_ProblemDuringCreatingDestinationFormObject
        {
            get { return Resources.ErrorCopyingDataBetweenForms_ProblemDuringCreatingDestinationFormObject; }
        }
        public static string ErrorCopyingFormFileFromSelectedFormFile
        {
            get { return Resources.ErrorCopyingFormFileFromSelectedFormFile; }
        }
        public static string ErrorDownloadingDocument
        {
            get { return Resources.ErrorDownloadingDocument; }
        }
        public static string ThereWasAProblemWhileAttachingSelectedPackageForm
        {
            get { return Resources.ThereWasAProblemWhileAttachingSelectedPackageForm; }
        }
        public static string RelatedFormInformationWasNotReceived
        {
            get { return Resources.RelatedFormInformationWasNotReceived; }
        }
    }
}

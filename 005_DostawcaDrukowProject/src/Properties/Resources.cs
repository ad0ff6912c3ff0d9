namespace DostawcaDrukowProject.Properties
{
    /// <summary>
    /// The texts of the forms manager: their resource file is not in the sources and no text of them is,
    /// so each reads as a placeholder made from its name ("#" + name).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each text is "#" followed by the property's own name, e.g. "#FormHasBeenAttached".
        /// Renaming a property changes its text, and every text differs from the others. The texts
        /// hold no format items, so string.Format over them returns them as they are and drops the
        /// arguments.
        /// </summary>
        internal static string AttachingFormIsInProgress { get { return "#" + nameof(AttachingFormIsInProgress); } }
        internal static string BladSerwerBrakPolaczenia { get { return "#" + nameof(BladSerwerBrakPolaczenia); } }
        internal static string CopyingDataBetweenFormsHasFinished { get { return "#" + nameof(CopyingDataBetweenFormsHasFinished); } }
        internal static string CopyingDataBetweenFormsInProgress { get { return "#" + nameof(CopyingDataBetweenFormsInProgress); } }
        internal static string DetachingFormIsInProgress { get { return "#" + nameof(DetachingFormIsInProgress); } }
        internal static string DownloadingFormFileFromServer { get { return "#" + nameof(DownloadingFormFileFromServer); } }
        internal static string DownloadingFormFileFromServerHasFinished { get { return "#" + nameof(DownloadingFormFileFromServerHasFinished); } }
        internal static string ErrorAddingPackageForm { get { return "#" + nameof(ErrorAddingPackageForm); } }
        internal static string ErrorCannotContinueDueToConversionErrors { get { return "#" + nameof(ErrorCannotContinueDueToConversionErrors); } }
        internal static string ErrorCopyingDataBetweenForms_CreatingDestinationFormObject { get { return "#" + nameof(ErrorCopyingDataBetweenForms_CreatingDestinationFormObject); } }
        internal static string ErrorCopyingDataBetweenForms_CreatingSourceFormObject { get { return "#" + nameof(ErrorCopyingDataBetweenForms_CreatingSourceFormObject); } }
        internal static string ErrorCopyingDataBetweenForms_MissingDestinationFormFile { get { return "#" + nameof(ErrorCopyingDataBetweenForms_MissingDestinationFormFile); } }
        internal static string ErrorCopyingDataBetweenForms_MissingImportFormula { get { return "#" + nameof(ErrorCopyingDataBetweenForms_MissingImportFormula); } }
        internal static string ErrorCopyingDataBetweenForms_MissingSourceFormFile { get { return "#" + nameof(ErrorCopyingDataBetweenForms_MissingSourceFormFile); } }
        internal static string ErrorCopyingPackageFormNewFiles { get { return "#" + nameof(ErrorCopyingPackageFormNewFiles); } }
        internal static string ErrorCreatingDirectoryForPackageFormNewFiles { get { return "#" + nameof(ErrorCreatingDirectoryForPackageFormNewFiles); } }
        internal static string ErrorFormHasNotBeenUpdated { get { return "#" + nameof(ErrorFormHasNotBeenUpdated); } }
        internal static string ErrorGettingFormInfo { get { return "#" + nameof(ErrorGettingFormInfo); } }
        internal static string ErrorMissingIdDrukIdWersjaInOnlineFormData { get { return "#" + nameof(ErrorMissingIdDrukIdWersjaInOnlineFormData); } }
        internal static string ErrorNullAttachedFormWhenDetaching { get { return "#" + nameof(ErrorNullAttachedFormWhenDetaching); } }
        internal static string ErrorNullPackageWhenAttaching { get { return "#" + nameof(ErrorNullPackageWhenAttaching); } }
        internal static string ErrorNullParentFormWhenAttaching { get { return "#" + nameof(ErrorNullParentFormWhenAttaching); } }
        internal static string ErrorNullParentFormWhenDetaching { get { return "#" + nameof(ErrorNullParentFormWhenDetaching); } }
        internal static string ErrorNullRelatedFormWhenAttaching { get { return "#" + nameof(ErrorNullRelatedFormWhenAttaching); } }
        internal static string ErrorRelatedFormIsAttachedMaximumNumberOfTimes { get { return "#" + nameof(ErrorRelatedFormIsAttachedMaximumNumberOfTimes); } }
        internal static string ErrorReplacingFileAfterConversion { get { return "#" + nameof(ErrorReplacingFileAfterConversion); } }
        internal static string ErrorTryingToAttachNonExistentRelatedForm { get { return "#" + nameof(ErrorTryingToAttachNonExistentRelatedForm); } }
        internal static string ErrorUpdatingPackageFormFileNeedHigherAppVersion { get { return "#" + nameof(ErrorUpdatingPackageFormFileNeedHigherAppVersion); } }
        /// <summary>
        /// This text and ErrorUpdatingPackageFormFileNeedHigherAppVersion are two separate
        /// placeholders. Joining them shows both names.
        /// </summary>
        internal static string ErrorUpdatingPackageFormFileNeedHigherAppVersionLastParagraph { get { return "#" + nameof(ErrorUpdatingPackageFormFileNeedHigherAppVersionLastParagraph); } }
        internal static string ErrorWhileCopyingDataBetweenForms { get { return "#" + nameof(ErrorWhileCopyingDataBetweenForms); } }
        internal static string Error_AttachingPackageFile_CheckingFileStructure { get { return "#" + nameof(Error_AttachingPackageFile_CheckingFileStructure); } }
        internal static string Error_AttachingPackageFile_CreatingAttachedPAckageObject { get { return "#" + nameof(Error_AttachingPackageFile_CreatingAttachedPAckageObject); } }
        internal static string Error_AttachingPackageFile_ExternalFormCanNotAttach { get { return "#" + nameof(Error_AttachingPackageFile_ExternalFormCanNotAttach); } }
        internal static string Error_AttachingPackageFile_ExternalFormMustHaveNewFormat { get { return "#" + nameof(Error_AttachingPackageFile_ExternalFormMustHaveNewFormat); } }
        internal static string Error_AttachingPackageFile_ImportingPackageObject { get { return "#" + nameof(Error_AttachingPackageFile_ImportingPackageObject); } }
        internal static string Error_AttachingPackageFile_NoExternalPackageFile { get { return "#" + nameof(Error_AttachingPackageFile_NoExternalPackageFile); } }
        internal static string Error_AttachingPackageFile_NoPackageForms { get { return "#" + nameof(Error_AttachingPackageFile_NoPackageForms); } }
        internal static string Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory { get { return "#" + nameof(Error_AttachingPackageFile_NonExistentParentPackageFormSubdirectory); } }
        internal static string FormBecameOutOfDate { get { return "#" + nameof(FormBecameOutOfDate); } }
        internal static string FormBecameUpToDate { get { return "#" + nameof(FormBecameUpToDate); } }
        internal static string FormFileIsBeeingConverted { get { return "#" + nameof(FormFileIsBeeingConverted); } }
        internal static string FormHasBeenAttached { get { return "#" + nameof(FormHasBeenAttached); } }
        internal static string FormHasBeenDetached { get { return "#" + nameof(FormHasBeenDetached); } }
        internal static string FormHasNotBeenAttached { get { return "#" + nameof(FormHasNotBeenAttached); } }
        internal static string GettingFormInfoFromServer { get { return "#" + nameof(GettingFormInfoFromServer); } }
        internal static string InformationsAboutFormHaveAppeard { get { return "#" + nameof(InformationsAboutFormHaveAppeard); } }
        internal static string InformationsAboutFormHaveDisappeard { get { return "#" + nameof(InformationsAboutFormHaveDisappeard); } }
        internal static string ProcessingDownloadedFormFile { get { return "#" + nameof(ProcessingDownloadedFormFile); } }
        internal static string ProcessingPackageFormInfoFromServerHasFinished { get { return "#" + nameof(ProcessingPackageFormInfoFromServerHasFinished); } }
        internal static string ProcessingPackageFormInfoFromServerInProgress { get { return "#" + nameof(ProcessingPackageFormInfoFromServerInProgress); } }
        internal static string UpdateInfoFillInExamplesHaveAppeard { get { return "#" + nameof(UpdateInfoFillInExamplesHaveAppeard); } }
        internal static string UpdateInfoFillInExamplesHaveDisappeard { get { return "#" + nameof(UpdateInfoFillInExamplesHaveDisappeard); } }
        internal static string UpdateInfoFormDoesntExist { get { return "#" + nameof(UpdateInfoFormDoesntExist); } }
        internal static string UpdateInfoFormFileHasChanged { get { return "#" + nameof(UpdateInfoFormFileHasChanged); } }
        internal static string UpdateInfoNameHasChanged { get { return "#" + nameof(UpdateInfoNameHasChanged); } }
        internal static string UpdateInfoNewFormOrTimeVersion { get { return "#" + nameof(UpdateInfoNewFormOrTimeVersion); } }
        internal static string UpdateInfoNoLongerAttachment { get { return "#" + nameof(UpdateInfoNoLongerAttachment); } }
        internal static string UpdateInfoNoLongerAttachmentFixed { get { return "#" + nameof(UpdateInfoNoLongerAttachmentFixed); } }
        internal static string UpdateInfoNonExistentFormHasAppeard { get { return "#" + nameof(UpdateInfoNonExistentFormHasAppeard); } }
        internal static string UpdateInfoRelatedFormsHaveChanged { get { return "#" + nameof(UpdateInfoRelatedFormsHaveChanged); } }
        internal static string UpdateInfoWindowHeader { get { return "#" + nameof(UpdateInfoWindowHeader); } }
        internal static string UpdateInfoWindowHeaderDisplayedBeforeOpeningForm { get { return "#" + nameof(UpdateInfoWindowHeaderDisplayedBeforeOpeningForm); } }
        internal static string UpdatingInfoAboutPackageFormHasFinished { get { return "#" + nameof(UpdatingInfoAboutPackageFormHasFinished); } }
        internal static string UpdatingInfoAboutPackageFormInProgress { get { return "#" + nameof(UpdatingInfoAboutPackageFormInProgress); } }
        internal static string UpdatingPackageFormsHasFinished { get { return "#" + nameof(UpdatingPackageFormsHasFinished); } }
        internal static string UpdatingPackageFormsInProgress { get { return "#" + nameof(UpdatingPackageFormsInProgress); } }
        /// <summary>
        /// Error_AttachingPackageFile and the texts below it are also placeholders of the same
        /// form.
        /// </summary>
        internal static string Error_AttachingPackageFile { get { return "#" + nameof(Error_AttachingPackageFile); } }
        internal static string Error_AttachingPackageFile_MainPackageFormWrongIdSerwis { get { return "#" + nameof(Error_AttachingPackageFile_MainPackageFormWrongIdSerwis); } }
        internal static string ErrorCopyingDataBetweenForms_ProblemDuringCreatingDestinationFormObject { get { return "#" + nameof(ErrorCopyingDataBetweenForms_ProblemDuringCreatingDestinationFormObject); } }
        internal static string ErrorCopyingFormFileFromSelectedFormFile { get { return "#" + nameof(ErrorCopyingFormFileFromSelectedFormFile); } }
        internal static string ErrorDownloadingDocument { get { return "#" + nameof(ErrorDownloadingDocument); } }
        internal static string ThereWasAProblemWhileAttachingSelectedPackageForm { get { return "#" + nameof(ThereWasAProblemWhileAttachingSelectedPackageForm); } }
        internal static string RelatedFormInformationWasNotReceived { get { return "#" + nameof(RelatedFormInformationWasNotReceived); } }
    }
}

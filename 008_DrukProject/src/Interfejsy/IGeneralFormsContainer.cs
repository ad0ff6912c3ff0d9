/*
 * Contract for a package of forms. It fetches the main form by package form or Guid and lists all
 * forms, a form's children or a sorted list. It also looks up one form or its parent, tests for
 * the main form, and gathers external attachment names and the files to pack. An event is raised
 * when the forms collection changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using DrukProject.ExternalAttachments.AttachmentsPacker;
using DrukProject.Entities.Package;

namespace DrukProject.Interfejsy {
  public interface IGeneralFormsContainer {
    List<string> GetAllExternalAttachmentsFileNames();
    List<FileToPack> GetExternalAttachmentsToPack();
    string GetPathToExtractedFormFolder(Guid packageFormId);
    IGeneralFormsContainerElement GetMainForm();
    IGeneralFormsContainerElement GetMainForm(PackageForm packageForm);
    IGeneralFormsContainerElement GetMainForm(Guid packageFormId);
    IEnumerable<IGeneralFormsContainerElement> GetPackageChildren(Guid id);
    IEnumerable<IGeneralFormsContainerElement> GetPackageForms();
    IEnumerable<IGeneralFormsContainerElement> GetPackageFormsSorted();
    event NotifyCollectionChangedEventHandler PackageFormsCollectionHasChanged;
    IGeneralFormsContainerElement GetPackageForm(Guid id);
    IGeneralFormsContainerElement GetParentForm(IGeneralFormsContainerElement form);
    bool IsMainForm(IGeneralFormsContainerElement element);
  }
}

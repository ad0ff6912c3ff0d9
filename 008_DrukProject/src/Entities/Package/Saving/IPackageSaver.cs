/*
 * Contract for saving a package, optionally hidden and allowed to delete unneeded files, plus an
 * event for changes to save.
 */
using System;

namespace DrukProject.Entities.Package.Saving {
  #region Interface: IPackageSaver
  public interface IPackageSaver {
    bool SavePackage(bool hidden, bool allowToDeleteUnneededFiles);
    event EventHandler<PackageHasChangesToSaveEventArgs> PackageHasChangesToSaveEvent;
  }
  #endregion
}

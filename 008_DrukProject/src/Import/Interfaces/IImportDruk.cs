/*
 * Contract to look up a KontrolkaBase control by its string id.
 */
using DrukProject.Entities;

namespace DrukProject.Import.Interfaces {
  #region Interface: IImportDruk
  public interface IImportDruk {
    KontrolkaBase KontrolkaById(string id);
  }
  #endregion
}

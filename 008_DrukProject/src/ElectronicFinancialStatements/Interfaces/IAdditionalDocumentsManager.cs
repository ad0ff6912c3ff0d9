/*
 * Contract for viewing one additional document through a FilesManager and returning a Status, and,
 * separately, for removing temporary document files.
 */
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using StatusOperacji;

namespace DrukProject.ElectronicFinancialStatements.Interfaces {
  #region Interface: IAdditionalDocumentsManager
  public interface IAdditionalDocumentsManager {
    Status ViewAdditionalDocument(Document additionalDocument, FilesManager filesManager);
    void RemoveTemporaryDocumentsFiles();
  }
  #endregion
}

/*
 * Contract for recording a financial statement's status: it updates database status codes and
 * messages, optionally with a reference number. It also reads a UPO file's status with an out
 * acceptance flag, and stores or reads a dictionary value.
 */
using BazaKontrahentowProject.Entities;
using StatusOperacji;

namespace DrukProject.ElectronicFinancialStatements.Interfaces {
  #region Interface: IManageFinancialStatementStatus
  public interface IManageFinancialStatementStatus {
    bool DocumentUpdateDatabase(int? statusCode, string statusMessage);
    bool DocumentUpdateDatabase(int? statusCode, string statusMessage, string referenceNumber);
    Status DocumentUpdateUpoStatusInDatabase(string xmlUpopath, out bool upoAccepted);
    Status PackageAddReferenceNumber(string referenceNumber);
    void DocumentUpdateUsEsp(DictionaryValue urzadSkarbowySlownikEsp);
    DictionaryValue DocumentGetUsEsp();
  }
  #endregion
}

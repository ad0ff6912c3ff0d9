/*
 * Contract to store a reference number, file id and long timestamp, and to read them back as
 * SendingInfo.
 */
namespace DrukProject.ElectronicFinancialStatements.KasApi {
  #region Interface: IKasApiSendingInfoManager
  public interface IKasApiSendingInfoManager {
    bool SetSendingInfo(string referenceNumber, string fileId, long timestamp);
    SendingInfo GetSendingInfo();
  }
  #endregion
}

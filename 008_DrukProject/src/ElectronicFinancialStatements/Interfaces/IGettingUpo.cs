/*
 * Contract to attach a UPO XML file to the package asynchronously and to check whether one is
 * attached.
 */
using System.Threading.Tasks;
using StatusOperacji;

namespace DrukProject.ElectronicFinancialStatements.Interfaces {
  #region Interface: IGettingUpo
  public interface IGettingUpo {
    Task<Status> PackageAddUpo(string xmlUpoPath);
    bool PackageHasAttachedUpo();
  }
  #endregion
}

/*
 * Two asynchronous helpers for the view model. One resolves the path for the UPO XML file and
 * passes it to `_gettingUpo.PackageAddUpo`, which returns a status. The other asks `_kasApiClient`
 * for the status of the sending identified by `SendingFinancialStatementInfo.ReferenceNumber`.
 */
#region

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using ElectronicFinancialStatements.KasApi;
using ElectronicFinancialStatements.KasApi.ApiFiles;
using ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse;
using ElectronicFinancialStatements.KasApi.ApiStatusCodes;
using ElectronicFinancialStatements.Texts;
using ExceptionExtensionProject;
using StatusOperacji;
using Nordazo.XmlTools;
using WzoryDrukowUstawienia;

#endregion

// ReSharper disable AsyncConverter.AsyncAwaitMayBeElidedHighlighting
// ReSharper disable AsyncConverter.AsyncMethodNamingHighlighting
namespace ElectronicFinancialStatements.ViewModels
{
  public partial class FinancialStatementViewModel : INotifyPropertyChanged
  {
    /// <summary>
    /// Failures inside the try never reach the caller as exceptions: an error in the path lookup or
    /// in `PackageAddUpo` comes back as a Status with `Success` false.
    /// </summary>
    private async Task<StatusOperacji.Status> GetOrWaitForUpo()
    {
      var result = new StatusOperacji.Status();

      try
      {
        var packagePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.UPO_XML_FILE);

        result = await _gettingUpo.PackageAddUpo(packagePath);
      }
      catch (Exception ex)
      {
        // The fixed user message replaces any text, and `Details` keeps the exception information
        // for diagnosis.
        result.Message = Texts.ElectronicFinancialStatements.KasApiCantGetUpo;
        result.Success = false;
        result.Details = ExceptionExtension.ErrorInfo(ex);
      }
      return result;
    }

    private async Task<RequestResponse<StatusResponse>> GetStatus()
    {
      // There is no try/catch here, so exceptions from the client go to the caller.
      return await _kasApiClient.SendStatusAsync(SendingFinancialStatementInfo.ReferenceNumber);
    }
  }
}

/*
 * Asks the forms web service which files make up a financial statement and converts the reply into
 * the program's own result type. GetFilesInformation copies the caller's parameters into a
 * request, makes one call on the injected client, then checks the reply step by step. A missing or
 * failed part yields a result with Success false and a message, without throwing for these cases.
 * A non-empty file list yields Success true with one entry per returned file.
 */
using System.Linq;
using PelraVia.FinancialStatement.Texts;
using PelraVia.FinancialStatement.Tools.FileDownloader;
using DrukProject.ElectronicFinancialStatements.Enums;
using WzoryDrukowWebService.DrukiWebService;

namespace PelraVia.FinancialStatement.Tools.FilesInformationGetter
{
    public class FinancialStatementFilesInformationGetter : IFinancialStatementFilesInformationGetter
    {
        private readonly NordazoDrukiPortType nordazoDrukiPortTypeClient;

        public FinancialStatementFilesInformationGetter(NordazoDrukiPortType nordazoDrukiPortTypeClient)
        {
            this.nordazoDrukiPortTypeClient = nordazoDrukiPortTypeClient;
        }

        public FinancialStatementOnlineFilesInfo GetFilesInformation(FinancialStatementParams parameters)
        {
            // A null input returns a failure result before any service call is made.
            if (parameters == null)
            {
                return new FinancialStatementOnlineFilesInfo
                {
                    Success = false,
                    Message = ConvertXmlIntoNordazoTexts.EmptyInputParameterForGettingFinancialStatementFileInfoMethod
                };
            }

            // LiczbaKolumn comes from FinancialStatementParams itself; the other request fields
            // come from the inherited parameters.
            GetFinancialStatementFileInformationResponse webServiceFileInfoOut = this.nordazoDrukiPortTypeClient.GetFinancialStatementFileInformation(new GetFinancialStatementFileInformationRequest
            {
                financialStatementFileInformationInParams = new FinancialStatementFileInformationInParams
                {
                    KodSprawozdania = parameters.KodFormularza,
                    KodSystemowy = parameters.KodSystemowy,
                    WariantSprawozdania = parameters.WariantFormularza,
                    WersjaSchemy = parameters.WersjaSchemy,
                    LiczbaKolumn = parameters.LiczbaKolumn
                }
            });

            // A null response and a null out-params block give the same message, so the message
            // alone does not tell which was missing.
            if (webServiceFileInfoOut == null)
            {
                FinancialStatementOnlineFilesInfo fileInformation = new FinancialStatementOnlineFilesInfo
                {
                    Success = false,
                    Message = ConvertXmlIntoNordazoTexts.EmptyGetFinancialStatementFileInformationResponse
                };

                return fileInformation;
            }

            if (webServiceFileInfoOut.financialStatementFileInformationOutParams == null)
            {
                FinancialStatementOnlineFilesInfo fileInformation = new FinancialStatementOnlineFilesInfo
                {
                    Success = false,
                    Message = ConvertXmlIntoNordazoTexts.EmptyGetFinancialStatementFileInformationResponse
                };

                return fileInformation;
            }

            // When the service reports failure, its own message is passed on unchanged.
            if (!webServiceFileInfoOut.financialStatementFileInformationOutParams.Success)
            {
                FinancialStatementOnlineFilesInfo fileInformation = new FinancialStatementOnlineFilesInfo
                {
                    Success = false,
                    Message = webServiceFileInfoOut.financialStatementFileInformationOutParams.Message
                };

                return fileInformation;
            }

            // This result is returned only if the file-list check below passes.
            FinancialStatementOnlineFilesInfo filesInfo = new FinancialStatementOnlineFilesInfo {Success = true, Message = string.Empty};
            filesInfo.Files = new System.Collections.Generic.List<FinancialStatementOnlineFileInfo>();

            var webServiceFilesInfo = webServiceFileInfoOut.financialStatementFileInformationOutParams.Files;

            // A null or empty list counts as failure and reuses the empty-response message, so
            // Success true always comes with at least one file.
            if (webServiceFilesInfo == null || !webServiceFilesInfo.Any())
            {
                FinancialStatementOnlineFilesInfo fileInformation = new FinancialStatementOnlineFilesInfo
                {
                    Success = false,
                    Message = ConvertXmlIntoNordazoTexts.EmptyGetFinancialStatementFileInformationResponse
                };

                return fileInformation;
            }

            // Files keep the service's order, one entry per element; for example, a three-element
            // array gives a three-entry list.
            for (int i = 0; i < webServiceFilesInfo.Length; i++)
            {
                var webServiceFileInfo = webServiceFilesInfo[i];

                // The unit cast keeps the underlying numeric value, and C# does not reject numbers
                // outside the enum's defined members.
                filesInfo.Files.Add(new FinancialStatementOnlineFileInfo
                {
                    FormName = webServiceFileInfo.FormName,
                    FileName = webServiceFileInfo.FileName,
                    FilePath = webServiceFileInfo.FilePath,
                    CalculationsUnit = (TypeOfCalculationsUnit) webServiceFileInfo.CalculationsUnit
                });
            }

            return filesInfo;
        }
    }
}

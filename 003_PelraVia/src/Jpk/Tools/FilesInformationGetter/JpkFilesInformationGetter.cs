/*
 * Asks a forms web service for the files tied to one declaration and turns its reply into an
 * OnlineFilesInfo. GetFilesInformation copies the four declaration parameters into a request,
 * calls the injected client and checks the reply in order: missing reply, reported failure, then
 * no files. Each of these cases returns Success false with a message instead of throwing. Only a
 * reply with files becomes Success true.
 */
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.FilesInformationGetter;
using PelraVia.Jpk.Texts;
using WzoryDrukowWebService.DrukiWebService;
using System.Linq;

namespace PelraVia.Jpk.Tools.FilesInformationGetter
{
    public class JpkFilesInformationGetter : IJpkFilesInformationGetter
    {
        #region Metody

        /// <summary>
        /// The client given here is the only one used by every call to GetFilesInformation.
        /// </summary>
        public JpkFilesInformationGetter(NordazoDrukiPortType nordazoDrukiPortTypeClient)
        {
            drukiWebService = nordazoDrukiPortTypeClient;
        }

        public OnlineFilesInfo GetFilesInformation(DeclarationParams parameters)
        {
            if (parameters == null)
                return new OnlineFilesInfo { Success = false, Message = ConvertXmlIntoNordazoTexts.EmptyInputParameterForGettingJpkFileInfoMethod };

            // The call has no try block, so any exception from the service reaches the caller.
            GetJpkFileInformationResponse response = drukiWebService.GetJpkFileInformation(
                new GetJpkFileInformationRequest
                {
                    JpkFileInformationInParams = new JpkFileInformationInParams
                    {
                        KodFormularza = parameters.KodFormularza,
                        KodSystemowy = parameters.KodSystemowy,
                        WariantFormularza = parameters.WariantFormularza,
                        WersjaSchemy = parameters.WersjaSchemy
                    }
                });

            if (response == null || response.JpkFileInformationOutParams == null)
                return new OnlineFilesInfo { Success = false, Message = ConvertXmlIntoNordazoTexts.EmptyGetJpkFileInformationResponse };

            // The service's own message is passed on unchanged.
            if (response.JpkFileInformationOutParams.Success == false)
                return new OnlineFilesInfo { Success = false, Message = response.JpkFileInformationOutParams.Message };

            // An empty array counts as an empty reply, not as success with no files.
            if (response.JpkFileInformationOutParams.Files == null || !response.JpkFileInformationOutParams.Files.Any())
                return new OnlineFilesInfo { Success = false, Message = ConvertXmlIntoNordazoTexts.EmptyGetJpkFileInformationResponse };

            // On success the message is the empty string rather than null.
            OnlineFilesInfo result = new OnlineFilesInfo { Success = true, Message = string.Empty, Files = new System.Collections.Generic.List<OnlineFileInfo>() };
            // Gives one entry per reply file, in reply order, copying only form name, file name
            // and path.
            foreach (var currentFile in response.JpkFileInformationOutParams.Files)
            {
                result.Files.Add(new OnlineFileInfo { FormName = currentFile.FormName, FileName = currentFile.FileName, FilePath = currentFile.FilePath });
            }

            return result;
        }

        #endregion Metody

        #region Składowe prywatne

        private readonly NordazoDrukiPortType drukiWebService = null;
        #endregion Składowe prywatne
    }
}

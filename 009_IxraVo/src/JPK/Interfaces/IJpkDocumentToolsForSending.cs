/*
 * Declares a staged upload: the init-upload string is processed into a ProcessedResponse, and its
 * InitUploadResponseOK then drives the Azure byte transfer and the finish-upload call.
 */
namespace IxraVo.JPK.Interfaces
{
    public interface IJpkDocumentToolsForSending
    {
        string SendDocumentInitUpload(string documentName);

        IxraVo.JPK.Entities.ProcessedResponse InitUploadProcessResponse(string result);

        StatusOperacji.Status SendToAzureServer(IxraVo.JPK.Entities.InitUpload.InitUploadResponseOK response, byte[] data);

        string SendDocumentFinishUpload(IxraVo.JPK.Entities.InitUpload.InitUploadResponseOK response);

        IxraVo.JPK.Entities.ProcessedResponse FinishUploadProcessResponse(string result);

        byte[] EncryptedAES { get; set; }
    }
}

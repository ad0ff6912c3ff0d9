/*
 * Gathers the status code, status description and reference id from either generated web-service
 * response type into one object whose properties can only be set inside the class.
 */
namespace IxraVo.Klasy
{
	public class SendDocumentResponse
	{
		public int Status { get; private set; }
		public string StatusOpis { get; private set; }
		public string RefId { get; private set; }

        public SendDocumentResponse() { }
		public SendDocumentResponse(eDeklaracjeWebService.sendDocumentResponse apiResponse) : this()
		{
			Status = apiResponse.status;
			StatusOpis = apiResponse.statusOpis;
			RefId = apiResponse.refId;
		}
		public SendDocumentResponse(eDeklaracjeWebService.sendDocumentWithAttachmentResponse apiResponse) : this()
		{
			Status = apiResponse.status;
			StatusOpis = apiResponse.statusOpis;
			RefId = apiResponse.refId;
		}
	}
}

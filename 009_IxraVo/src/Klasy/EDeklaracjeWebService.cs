/*
 * Sends declaration files read from disk to a gateway web service and fetches the UPO for a sent
 * document by its reference number. Each public entry point first installs the certificate
 * callback, creates its own GateService, and logs the gateway's reply under the taxpayer
 * identifier through Narzedzia.ZapiszLog. The unsigned send and the UPO fetch swallow every
 * exception and return a default response. The signed send lets exceptions reach the caller and
 * returns null when the gateway gives no reply.
 */
using BazaKontrahentowProject.Entities;
using IxraVo.eDeklaracjeWebService;
using System.IO;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;

namespace IxraVo.Klasy
{
    public class EDeklaracjeWebService
    {
		/// <summary>
		/// Accepts the server certificate only when the TLS handshake reported no policy errors, so
		/// a name mismatch or chain problem rejects the connection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IgnoreCertificateErrorHandler(
			object sender,
			X509Certificate certificate,
			X509Chain chain,
			SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static sendUnsignDocumentResponse ServiceUnsignDocumentSend(Dokument dokument, string deklaracjaSciezka)
        {
			// ServicePointManager is process-wide, so this replaces the callback for every later
			// HTTPS request in the process, not just this call.
			System.Net.ServicePointManager.ServerCertificateValidationCallback = IgnoreCertificateErrorHandler;

            // If the gateway returns null, reading refId throws and the catch hands back this
            // empty response. An exception raised only while logging still returns the real reply.
            sendUnsignDocumentResponse returnvalue = new sendUnsignDocumentResponse();

            try
            {
                byte[] docBytes = File.ReadAllBytes(deklaracjaSciezka);

                GateService service = new GateService();
                var sendDocument = new sendUnsignDocument() { document = docBytes };

                returnvalue = service.sendUnsignDocument(sendDocument);

                Narzedzia.ZapiszLog(dokument.IdentyfikatorPodatnika, returnvalue.refId);
			}
            catch
            { }

			return returnvalue;
		}

		/// <summary>
		/// Sends a signed declaration; with a file linked to the document (its attachments) through
		/// sendDocumentWithAttachment. A failure is thrown to the caller; null means the gateway gave no response.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SendDocumentResponse ServiceSignDocumentSend(Dokument dokument, string zalacznikSciezka, string deklaracjaSciezka)
		{
			System.Net.ServicePointManager.ServerCertificateValidationCallback = IgnoreCertificateErrorHandler;

			GateService service = new GateService();
			// The attachment path is used only when a file exists at zalacznikSciezka; a null or
			// missing path falls back to the plain document send.
			SendDocumentResponse returnvalue = File.Exists(zalacznikSciezka)
				? ServiceSendDocumentWithAttachment(service, deklaracjaSciezka, zalacznikSciezka)
				: ServiceSendDocument(service, deklaracjaSciezka);

			if (returnvalue != null)
				Narzedzia.ZapiszLog(dokument.IdentyfikatorPodatnika, returnvalue.RefId);

			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SendDocumentResponse ServiceSendDocument(GateService service, string deklaracjaSciezka)
        {
            byte[] docBytes = File.ReadAllBytes(deklaracjaSciezka);

            var sendDocument = new sendDocument() { document = docBytes };

            sendDocumentResponse returnvalue = service.sendDocument(sendDocument);

            if (returnvalue == null)
                return null;

			// Wraps the generated reply so both send paths give the caller one response type.
			return new SendDocumentResponse(returnvalue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SendDocumentResponse ServiceSendDocumentWithAttachment(
			GateService service,
			string deklaracjaSciezka,
			string zalacznikSciezka)
		{
            sendDocumentWithAttachmentResponse returnvalue;

			// Both files are read fully into memory before the call, so an unreadable file throws
			// here, before anything is sent.
			var sendDocumentWithAttachment = new sendDocumentWithAttachment
			{
				document = File.ReadAllBytes(deklaracjaSciezka),
				attachment = File.ReadAllBytes(zalacznikSciezka)
			};

			returnvalue = service.sendDocumentWithAttachment(sendDocumentWithAttachment);

			if (returnvalue == null)
				return null;

			return new SendDocumentResponse(returnvalue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static requestUPOResponse ServiceGetUPO(Dokument dokument)
        {
			System.Net.ServicePointManager.ServerCertificateValidationCallback = IgnoreCertificateErrorHandler;

            requestUPOResponse returnvalue = new requestUPOResponse();

            try
            {
                // The UPO is looked up by the document's NrReferencyjny, so it must hold the
                // reference number returned by an earlier send.
                requestUPO requestUPO = new requestUPO() { refId = dokument.NrReferencyjny };

                GateService service = new GateService();
                returnvalue = service.requestUPO(requestUPO);
                // A null reply makes this line throw, and the catch then returns the empty
                // response created above.
                Narzedzia.ZapiszLog(dokument.IdentyfikatorPodatnika, returnvalue.upo);
            }
            catch
            { }

            return returnvalue;
        }
    }
}

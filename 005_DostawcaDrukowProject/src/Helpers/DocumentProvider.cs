/*
 * Configures the base document provider for one document type and version, supplying this
 * provider's error texts, and stores the optional document id in IdDocument.
 */
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using Nordazo.InternetConnection.Interfaces;

namespace DostawcaDrukowProject.Helpers
{
	public class DocumentProvider : BaseDocumentProvider
	{
		public DocumentProvider(IDocumentServerInfoProvider documentServerInfoProvider, IFileDownloader formsDownloader, DocumentType documentType, int? idDocument, string documentVersion)
			: base(documentServerInfoProvider, formsDownloader, documentType, new Texts.DocumentProvider.Errors(), documentVersion)
		{
			IdDocument = idDocument;
		}
	}
}

/*
 * Looks up a document by its identifier through an NHibernate session and reports whether it
 * exists and when it was created. Any exception becomes a failed Status inside the result instead
 * of being thrown.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using DostawcaDrukowProject.Entities;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using WPFMessages;

namespace DostawcaDrukowProject.Helpers
{
	public abstract class DocumentExistInDeclarationsInformationProvider
	{
		/// <summary>
		/// The result always carries a status. After an exception, wasDocumentExisting stays false
		/// and uploadTime stays null, so "not found" is only reliable when the status succeeded.
		/// </summary>
		public static DocumentExistInDeclarationsResult GetInformationAboutDocumentExistance(string documentId)
		{
			Status status = new Status(true);
			bool wasDocumentExisting = false;
			DateTime? uploadTime = null;

			try
			{
				Dokument dokument = GetDocumentFromDatabase(documentId);

				if (dokument != null)
				{
					wasDocumentExisting = true;
					uploadTime = dokument.DataUtworzenia;
				}
			}
			catch (Exception exception)
			{
				status.Success = false;
				status.Message = "Wystąpił wyjątek w metodzie GetInformationAboutDocumentExistance() klasy DocumentExistInDeclarationsInformationProvider.";
				status.Details = exception.ErrorInfo();
			}

			DocumentExistInDeclarationsResult result = new DocumentExistInDeclarationsResult(status, wasDocumentExisting, uploadTime);
			return result;
		}
		public static Dokument GetDocumentFromDatabase(string documentId)
		{
			Dokument dokument = null;

			// Exceptions from opening the session or from the lookup are not caught here. They
			// reach the caller, and GetInformationAboutDocumentExistance turns them into a failed
			// status.
			using (NHibernate.ISession session = NHibernateSessionManager.Instance.GetSession())
			{
				dokument = BazaKontrahentowProject.Entities.Dokument.GetByDocumentUid(documentId, session);
			}

			return dokument;
		}
	}
}

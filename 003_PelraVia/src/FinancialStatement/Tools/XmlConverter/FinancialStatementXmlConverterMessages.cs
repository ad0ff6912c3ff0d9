/*
 * Gives the generic XML converter its financial-statement wording by forwarding each
 * IXmlConverterMessages property to a text in ConvertXmlIntoNordazoTexts, so the converter reports
 * download, format, version and file-lock problems in financial-statement terms.
 */
using PelraVia.General.Tools.XmlConverter;
using PelraVia.FinancialStatement.Texts;

namespace PelraVia.FinancialStatement.Tools.XmlConverter
{
	public class FinancialStatementXmlConverterMessages : IXmlConverterMessages
	{
		public string DownloadingNordazoFile => ConvertXmlIntoNordazoTexts.DownloadingFinancialStatementFile;

		public string ErrorWhileDownloadingNordazoFile =>
			ConvertXmlIntoNordazoTexts.ErrorWhileDownloadingFinancialStatementFile;

		public string DownloadedFileIsInOldFormat => ConvertXmlIntoNordazoTexts.DownloadedFinancialStatementFileIsInOldFormat;

		public string DownloadedFileNeedsApplicationInHigherVersion =>
			ConvertXmlIntoNordazoTexts.DownloadedFinancialStatementFileNeedsApplicationInHigherVersion;

		/// <summary>
		/// Each getter is expression-bodied, so the text is read again from
		/// ConvertXmlIntoNordazoTexts on every access.
		/// </summary>
		public string CannotLockDownloadedNordazoFile =>
			ConvertXmlIntoNordazoTexts.CannotLockFileStreamOfDownloadedFinancialStatementFile;
	}
}

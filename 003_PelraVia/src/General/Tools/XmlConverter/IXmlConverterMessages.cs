/*
 * Exposes read-only text properties, one per download or file-state outcome, for the XML converter
 * to report to users.
 */
namespace PelraVia.General.Tools.XmlConverter
{
	public interface IXmlConverterMessages
	{
		string DownloadingNordazoFile { get; }
		string ErrorWhileDownloadingNordazoFile { get; }
		string DownloadedFileIsInOldFormat { get; }
		string DownloadedFileNeedsApplicationInHigherVersion { get; }
		string CannotLockDownloadedNordazoFile { get; }
	}
}

/*
 * Maps the download and conversion messages that IXmlConverterMessages requires onto texts from
 * ConvertXmlIntoNordazoTexts, so code that only knows the interface gets the text for each case
 * without referring to that class.
 */
using PelraVia.General.Tools.XmlConverter;
using PelraVia.Jpk.Texts;

namespace PelraVia.Jpk.Tools.XmlConverter
{
    public class JpkXmlConverterMessages : IXmlConverterMessages
    {

		/// <summary>
		/// Each getter reads the text again on every call and keeps no cached copy.
		/// </summary>
		public string DownloadingNordazoFile 
		{
			get 
			{
				return ConvertXmlIntoNordazoTexts.DownloadingJpkFile;
			}
		}

		public string ErrorWhileDownloadingNordazoFile 
		{
			get
			{
				return ConvertXmlIntoNordazoTexts.ErrorWhileDownloadingJpkFile;
			}
		}

		public string DownloadedFileIsInOldFormat
		{
			get
			{
				return ConvertXmlIntoNordazoTexts.DownloadedJpkFileIsInOldFormat;
			}
		}

		public string DownloadedFileNeedsApplicationInHigherVersion 
		{
			get
			{
				return ConvertXmlIntoNordazoTexts.DownloadedJpkFileNeedsApplicationInHigherVersion;
			}
		}

		public string CannotLockDownloadedNordazoFile
		{
			get
			{
                return ConvertXmlIntoNordazoTexts.CannotLockFileStreamOfDownloadedJpkFile;
			}
		}
    }
}

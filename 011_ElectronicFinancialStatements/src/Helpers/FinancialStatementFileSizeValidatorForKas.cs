/*
 * Rejects financial statement XML that exceeds the KAS API limit from settings. An in-memory
 * string is measured as UTF-8 bytes and a file by its length on disk, and both checks fail with
 * the same message.
 */
using System.IO;
using System.Text;
using WzoryDrukowUstawienia;
using StatusOperacji;

namespace ElectronicFinancialStatements.Helpers
{
	public class FinancialStatementFileSizeValidatorForKas : IFinancialStatementFileSizeValidator
	{
		public Status CheckFinancialStatementXmlContentMaxSize(string xmlContent)
		{
			// The limit is in megabytes: a setting of 5 gives 5 * 1024 * 1024 = 5,242,880 bytes,
			// and a size exactly at the limit still passes.
			if (Encoding.UTF8.GetByteCount(xmlContent) > ElectronicFinancialStatementSettings.KasApiFinancialStatementMaxFileSizeInMB * 1024 * 1024)
			{
				return new Status(false, Texts.ElectronicFinancialStatements.KasApiFinancialStatementXmlContentSizeIsToBig(ElectronicFinancialStatementSettings.KasApiFinancialStatementMaxFileSizeInMB));
			}

			return new Status(true);
		}

		public Status CheckFinancialStatementXmlFileMaxSize(string filePath)
		{
			var fileInfo = new FileInfo(filePath);

			// FileInfo.Length throws if the file does not exist, so callers must pass an existing
			// path.
			if (fileInfo.Length > ElectronicFinancialStatementSettings.KasApiFinancialStatementMaxFileSizeInMB * 1024 * 1024)
			{
				return new Status(false, Texts.ElectronicFinancialStatements.KasApiFinancialStatementXmlContentSizeIsToBig(ElectronicFinancialStatementSettings.KasApiFinancialStatementMaxFileSizeInMB));
			}

			return new Status(true);
		}
	}
}

/*
 * Implements the file-size validator contract with no limit at all: both the content check and the
 * file check return a successful status for any input.
 */
using StatusOperacji;

namespace ElectronicFinancialStatements.Helpers
{
	public class FinancialStatementFileSizeValidatorAlwaysOk : IFinancialStatementFileSizeValidator
	{
		public Status CheckFinancialStatementXmlContentMaxSize(string xmlContent)
		{
			return new Status(true);
		}

		public Status CheckFinancialStatementXmlFileMaxSize(string filePath)
		{
			return new Status(true);
		}
	}
}

/*
 * Declares a single-method contract that turns FinancialStatementParams into a
 * FinancialStatementOnlineFilesInfo result.
 */
using PelraVia.FinancialStatement.Tools.FileDownloader;

namespace PelraVia.FinancialStatement.Tools.FilesInformationGetter
{
	public interface IFinancialStatementFilesInformationGetter
	{
		FinancialStatementOnlineFilesInfo GetFilesInformation(FinancialStatementParams parameters);
	}
}

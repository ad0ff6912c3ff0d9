/*
 * Result of a file-information lookup, adding the financial-statement file list to the inherited
 * success flag and message.
 */
using System.Collections.Generic;
using PelraVia.General.Tools.FileDownloader;

namespace PelraVia.FinancialStatement.Tools.FileDownloader
{
    public class FinancialStatementOnlineFilesInfo : OnlineFilesInfo
    {
        public List<FinancialStatementOnlineFileInfo> Files { get; set; }
    }
}

/*
 * Describes one downloadable financial-statement file, adding its unit of calculations to the
 * inherited file details.
 */
using PelraVia.General.Tools.FileDownloader;
using DrukProject.ElectronicFinancialStatements.Enums;

namespace PelraVia.FinancialStatement.Tools.FileDownloader
{
    public class FinancialStatementOnlineFileInfo : OnlineFileInfo
    {
        public TypeOfCalculationsUnit CalculationsUnit { get; set; }
    }
}

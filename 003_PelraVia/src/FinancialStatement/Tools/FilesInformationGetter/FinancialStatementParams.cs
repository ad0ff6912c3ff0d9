/*
 * Lookup parameters, adding a column count to the inherited declaration parameters.
 */
using PelraVia.General.Tools.FilesInformationGetter;

namespace PelraVia.FinancialStatement.Tools.FilesInformationGetter
{
    public class FinancialStatementParams : DeclarationParams
    {
        public int LiczbaKolumn { get; set; }
    }
}

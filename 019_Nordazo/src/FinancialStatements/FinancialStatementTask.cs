/*
 * Wraps a financial-statement XML converter in an export task by passing it to the base
 * constructor.
 */
using XmlConversionRunner;

namespace FinancialStatements
{
    internal class FinancialStatementTask : ExportTaskBase
    {
        public FinancialStatementTask(PelraVia.FinancialStatement.Tools.XmlConverter.FinancialStatementXmlIntoNordazoConverter converter) : base(converter) { }
    }
}

using StatusOperacji;

namespace ElectronicFinancialStatements.Helpers
{
    /// <summary>
    /// Size limits of a statement's XML that the receiving service sets, checked on generated content and on a file.
    /// </summary>
    public interface IFinancialStatementFileSizeValidator
    {
        Status CheckFinancialStatementXmlContentMaxSize(string xmlContent);

        Status CheckFinancialStatementXmlFileMaxSize(string filePath);
    }
}

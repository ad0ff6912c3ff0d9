using WzoryDrukowUstawienia;

namespace DrukProject.Paths
{
    /// <summary>
    /// The file names that an additional document may not take: the names of the statement files
    /// that the files manager writes into the same folder. Only static string properties, read
    /// by reflection.
    /// </summary>
    public static class FileNameExceptions
    {
        public static string StatementXml => ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName;
        public static string FileMetricXml => ElectronicFinancialStatementApiFileNames.FileMetricXmlFileName;
        public static string Zip => ElectronicFinancialStatementApiFileNames.ZipFileNameWithStatementAndFileMetric;
        public static string EncryptedZip => ElectronicFinancialStatementApiFileNames.EncryptedZipFileNameWithStatementAndFileMetric;
        public static string InitRequestXml => ElectronicFinancialStatementApiFileNames.InitRequestXmlFileName;
        public static string FinishRequestXml => ElectronicFinancialStatementApiFileNames.FinishRequestXmlFileName;
        public static string UpoXml => ElectronicFinancialStatementApiFileNames.UpoXmlFileName;
    }
}

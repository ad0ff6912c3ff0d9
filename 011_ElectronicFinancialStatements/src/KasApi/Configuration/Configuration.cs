using System.IO;

namespace ElectronicFinancialStatements.KasApi.Configuration
{
    /// <summary>
    /// Where the financial statements service of KAS is reached, the certificate whose public key
    /// wraps the package's AES key, and where the request schemas lie beside the program.
    /// </summary>
    public class Configuration
    {
        private const string SchemasDirectory = "KasApiSchemas";

        public string ApiAddress { get; set; }

        public byte[] CertificateBytes { get; set; }

        public string GetPathToInitRequestXsdSchemas(string directory)
        {
            return Path.Combine(directory, SchemasDirectory, "InitRequest.xsd");
        }

        public string GetPathToTheFinishRequestXsdFile(string directory)
        {
            return Path.Combine(directory, SchemasDirectory, "FinishRequest.xsd");
        }
    }
}

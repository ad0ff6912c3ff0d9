/*
 * Holds a certificate file path and its password for an SSL connection, both set only by the
 * constructor.
 */
namespace BazaKontrahentowProject.Entities.Connection
{
    public class SslConfiguration
    {
        public string CertFilePath { get; private set; }
        public string CertPassword { get; private set; }

        public SslConfiguration(string certFilePath, string certPassword)
        {
            CertFilePath = certFilePath;
            CertPassword = certPassword;
        }
    }
}

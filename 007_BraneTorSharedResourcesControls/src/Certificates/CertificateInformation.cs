using System;
using System.Security.Cryptography.X509Certificates;

namespace BraneTorSharedResources.Controls.Certificates
{
    /// <summary>
    /// One certificate of a store as the list shows it; the thumbprint finds it again in the store.
    /// </summary>
    public class CertificateInformation
    {
        public CertificateInformation(X509Certificate2 certificate)
        {
            Thumbprint = certificate.Thumbprint;
            SimpleSubjectName = certificate.GetNameInfo(X509NameType.SimpleName, false);
            IssuerName = certificate.GetNameInfo(X509NameType.SimpleName, true);
            NotAfter = certificate.NotAfter;
        }

        public string Thumbprint { get; }
        public string SimpleSubjectName { get; }
        public string IssuerName { get; }
        public DateTime NotAfter { get; }
    }
}

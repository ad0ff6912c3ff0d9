using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using BraneTorSharedResources.Controls.Certificates;
using Xunit;

namespace BraneTor.Tests.Mechanizmy
{
    public class CertificatesCollectionTests
    {
        /// <summary>
        /// CallerFilePath is filled in at compile time, so files are found beside this source file,
        /// not the build output.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string sourcePath = "") => Path.GetDirectoryName(sourcePath);

        [Fact]
        public void StoreCertificatesListedAndSelectedOneFoundByThumbprint()
        {
            // Rebuilding the certificate from RawData keeps only the public certificate, so no
            // private key goes into the store.
            var certyfikat = new X509Certificate2(new X509Certificate2(Path.Combine(SourceFolder(), "..", "XmlTools", "signer.pfx"), (string)null).RawData);
            // The certificate is added to the current user's AddressBook store and removed in
            // finally.
            var store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certyfikat);
            store.Close();
            try
            {
                var model = new CertificatesCollectionViewModel();
                model.RefreshGrid(StoreLocation.CurrentUser, StoreName.AddressBook);

                // Single requires the added certificate to be listed exactly once.
                model.SelectedCertificateInformation = model.Certificates.Single(c => c.Thumbprint == certyfikat.Thumbprint);
                Assert.Equal(certyfikat.GetNameInfo(X509NameType.SimpleName, false), model.SelectedCertificateInformation.SimpleSubjectName);

                var znaleziony = model.GetCertificate(X509FindType.FindByThumbprint, model.SelectedCertificateInformation.Thumbprint, StoreLocation.CurrentUser, StoreName.AddressBook);
                Assert.Equal(certyfikat.RawData, znaleziony.RawData);
                // An unknown thumbprint gives null, not an exception.
                Assert.Null(model.GetCertificate(X509FindType.FindByThumbprint, new string('0', 40), StoreLocation.CurrentUser, StoreName.AddressBook));

                // a new reading clears the selection
                model.FillCertificatesCollection(StoreLocation.CurrentUser, StoreName.AddressBook);
                Assert.Null(model.SelectedCertificateInformation);
            }
            finally
            {
                // The store is reopened because it was closed after adding.
                store.Open(OpenFlags.ReadWrite);
                store.Remove(certyfikat);
                store.Close();
            }
        }
    }
}

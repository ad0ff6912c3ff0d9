using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace BraneTorSharedResources.Controls.Certificates
{
    /// <summary>
    /// The certificates of a store for the signing windows to pick from (CertificatesCollection's
    /// DataContext).
    /// </summary>
    public class CertificatesCollectionViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<CertificateInformation> Certificates { get; } = new ObservableCollection<CertificateInformation>();

        private CertificateInformation selectedCertificateInformation;
        public CertificateInformation SelectedCertificateInformation
        {
            get { return selectedCertificateInformation; }
            set
            {
                selectedCertificateInformation = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCertificateInformation)));
            }
        }

        /// <summary>
        /// Reads the store's certificates anew; the selection is cleared.
        /// </summary>
        public void FillCertificatesCollection(StoreLocation storeLocation, StoreName storeName)
        {
            // Clearing first means a store that fails to open leaves an empty list, not the
            // previous store's certificates. Assigning null to the selection also raises
            // PropertyChanged.
            Certificates.Clear();
            SelectedCertificateInformation = null;

            X509Store store = new X509Store(storeName, storeLocation);
            try
            {
                // OpenExistingOnly makes Open throw for a missing store instead of creating it.
                // The exception leaves this method after Close, with the list already empty.
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                foreach (X509Certificate2 certificate in store.Certificates)
                    Certificates.Add(new CertificateInformation(certificate));
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Same as FillCertificatesCollection, so the selection is lost on every refresh.
        /// </summary>
        public void RefreshGrid(StoreLocation storeLocation, StoreName storeName)
        {
            FillCertificatesCollection(storeLocation, storeName);
        }

        /// <summary>
        /// The store's certificate that the value finds (for example by thumbprint), or null when
        /// there is none.
        /// </summary>
        public X509Certificate2 GetCertificate(X509FindType findType, object findValue, StoreLocation storeLocation, StoreName storeName)
        {
            X509Store store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                // validOnly is false, so certificates are found even when their chain or dates do
                // not validate. When several match, the first one is returned.
                X509Certificate2Collection found = store.Certificates.Find(findType, findValue, false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }
    }
}

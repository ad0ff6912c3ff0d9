using System.Windows.Controls;

namespace BraneTorSharedResources.Controls.Certificates
{
    /// <summary>
    /// The certificate list of the signing windows; its DataContext is a CertificatesCollectionViewModel.
    /// </summary>
    public partial class CertificatesCollection : UserControl
    {
        public CertificatesCollection()
        {
            InitializeComponent();
        }
    }
}

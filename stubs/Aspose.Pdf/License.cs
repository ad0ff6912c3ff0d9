// Stand-in for Aspose.Pdf.License (Aspose.PDF for .NET, paid licence, not served): this stand-in verifies no licence, so it always runs in evaluation mode.
using System.IO;

namespace Aspose.Pdf
{
    public class License
    {
        /// <summary>
        /// Never set: the stand-in cannot check a licence, so whatever is passed (a resource name,
        /// a path, a stream, or nothing when it is missing) leaves it in evaluation mode, and every
        /// page that Document.Save writes carries an evaluation mark. A missing licence is no error.
        /// </summary>
        internal static bool IsLicensed => false;

        public bool Embedded { get; set; }

        public void SetLicense(string licenseName)
        {
        }

        public void SetLicense(Stream licenseStream)
        {
        }
    }
}

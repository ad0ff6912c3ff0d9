// Stand-in for Aspose.Pdf.Facades (Aspose.PDF for .NET, paid licence, not served): joining and encrypting PDF files, only the members BraneTor calls, on PDFsharp.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;

namespace Aspose.Pdf.Facades
{
    public enum KeySize
    {
        x128
    }

    public enum Algorithm
    {
        RC4
    }

    public sealed class DocumentPrivilege
    {
        private DocumentPrivilege()
        {
        }

        /// <summary>A new privilege set that allows nothing.</summary>
        public static DocumentPrivilege ForbidAll => new DocumentPrivilege();

        public bool AllowPrint { get; set; }

        public bool AllowDegradedPrinting { get; set; }

        public bool AllowCopy { get; set; }

        public bool AllowScreenReaders { get; set; }

        /// <summary>0 no changes, 1 assembling pages, 2 filling forms too, 3 annotating too, 4 any change.</summary>
        public int ChangeAllowLevel { get; set; }

        /// <summary>0 no printing, 1 low resolution only, 2 full quality.</summary>
        public int PrintAllowLevel { get; set; }
    }

    public class PdfFileEditor
    {
        /// <summary>Writes the pages of the first file and then those of the second to the output, which may be one of the inputs.</summary>
        public bool Concatenate(string firstInputFile, string secInputFile, string outputFile)
        {
            using (PdfDocument first = Open(firstInputFile))
            using (PdfDocument second = Open(secInputFile))
            using (PdfDocument output = new PdfDocument())
            {
                foreach (PdfPage page in first.Pages)
                {
                    output.AddPage(page);
                }
                foreach (PdfPage page in second.Pages)
                {
                    output.AddPage(page);
                }
                output.Save(outputFile);
            }
            return true;
        }

        private static PdfDocument Open(string path) => PdfReader.Open(new MemoryStream(File.ReadAllBytes(path)), PdfDocumentOpenMode.Import);
    }

    /// <summary>Sets the encryption that the document gets when it is next saved.</summary>
    public class PdfFileSecurity : IDisposable
    {
        private readonly Document document;

        public PdfFileSecurity(Document document)
        {
            this.document = document;
        }

        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            PdfSecuritySettings settings = document.Pdf.SecuritySettings;
            settings.UserPassword = userPassword ?? string.Empty;
            settings.OwnerPassword = ownerPassword;
            document.Pdf.SecurityHandler.SetEncryptionToV2With128Bits();
            settings.PermitPrint = privilege.AllowPrint || privilege.AllowDegradedPrinting || privilege.PrintAllowLevel > 0;
            settings.PermitFullQualityPrint = privilege.AllowPrint && privilege.PrintAllowLevel != 1;
            settings.PermitExtractContent = privilege.AllowCopy;
            settings.PermitAssembleDocument = privilege.ChangeAllowLevel >= 1;
            settings.PermitFormsFill = privilege.ChangeAllowLevel >= 2;
            settings.PermitAnnotations = privilege.ChangeAllowLevel >= 3;
            settings.PermitModifyDocument = privilege.ChangeAllowLevel >= 4;
            return true;
        }

        public void Dispose()
        {
        }
    }
}

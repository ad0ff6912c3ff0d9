using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Aspose.Pdf;
using Aspose.Pdf.Facades;

namespace Nordazo.PdfConverter
{
    /// <summary>
    /// Plain value type; the unused Creator and Producer fields are ignored by Convert, which
    /// copies only Author, Subject and Title.
    /// </summary>
    public struct DocumentInfo
    {
        public string Author { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
    }

    public sealed class PdfConverter
    {
        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="licensePath">Specify a license path. If isEmbeddedResource is false, this is mostly a file path. If isEmbeddedResource is true, this must be the full resource name of the license file inside the calling assembly.</param>
        /// <param name="isEmbeddedResource">Set this parameter to true if the license is an embedded resource of the calling assembly. Otherwise, set it to false.</param>
        public PdfConverter(string licensePath, bool isEmbeddedResource)
        {
            if(isEmbeddedResource)
            {
                // GetCallingAssembly is evaluated inside this constructor, so the resource is
                // looked up in the assembly that called new PdfConverter, not in this library.
                Assembly embeddedResourceAssembly = Assembly.GetCallingAssembly();

                // GetManifestResourceStream returns null when the name does not match a resource
                // exactly, including its namespace prefix.
                using(Stream stream = embeddedResourceAssembly.GetManifestResourceStream(licensePath))
                {
                    License license = new License();
                    license.SetLicense(stream);
                    license.Embedded = true;
                }
            }
            else
            {
                License license = new License();
                license.SetLicense(licensePath);
            }
        }

        /// <summary>
        /// The caller keeps ownership of licenseStream; this constructor does not dispose it.
        /// </summary>
        public PdfConverter(Stream licenseStream)
        {
            License license = new License();
            license.SetLicense(licenseStream);
        }

        /// <summary>
        /// Converts a fixed document to an XPS file in a temporary location.
        /// </summary>
        /// <param name="fixedDocument">A FixedDocument to convert.</param>
        /// <returns>The resulting XPS file full path.</returns>
        public string FixedDocumentToXpsFile(FixedDocument fixedDocument)
        {
            // Stays empty when the conversion reports failure, so callers test for an empty string
            // rather than null.
            string xpsFilePath = String.Empty;
            // A random file name in the temp folder keeps concurrent conversions from writing to
            // the same file.
            string temporaryXpsFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xps");

            if(FixedDocumentToXpsFile(fixedDocument, temporaryXpsFilePath))
            {
                //Conversion was a success.
                xpsFilePath = temporaryXpsFilePath;
            }

            return xpsFilePath;
        }

        /// <summary>
        /// Converts a fixed document to an XPS file.
        /// </summary>
        /// <param name="fixedDocument">The fixed document.</param>
        /// <param name="xpsFilePath">The XPS file path to generate.</param>
        /// <returns>Whether or not the XPS file was generated.</returns>
        public bool FixedDocumentToXpsFile(FixedDocument fixedDocument, string xpsFilePath)
        {
            bool returnValue = false;

            // Creates any missing folders; a path with no directory part makes GetDirectoryName
            // return an empty string, which CreateDirectory rejects.
            Directory.CreateDirectory(Path.GetDirectoryName(xpsFilePath));

            using(XpsDocument xpsDocument = new XpsDocument(xpsFilePath, FileAccess.ReadWrite))
            {
                var paginator = fixedDocument.DocumentPaginator;
                XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                xpsWriter.Write(paginator);
                // The package is closed before the flag is set, so true means the XPS content has
                // been written out.
                xpsDocument.Close();
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Glues one document onto another one.
        /// </summary>
        /// <param name="firstDocumentPath">The full path of the document where the second document will be put after.</param>
        /// <param name="secondDocumentPath">The document path of the document glued to the end of the first document.</param>
        public void GlueDocuments(string firstDocumentPath, string secondDocumentPath)
        {
            // If either file is missing, nothing happens and no error is raised.
            if(File.Exists(firstDocumentPath) && File.Exists(secondDocumentPath))
            {
                PdfFileEditor pdfFileEditor = new PdfFileEditor();
                // The first document is both input and output, so it is overwritten in place with
                // the combined result.
                pdfFileEditor.Concatenate(firstDocumentPath, secondDocumentPath, firstDocumentPath);
            }
        }

        /// <summary>
        /// Encrypts a document with a random owner password so that it cannot be changed, while printing, copying and screen readers stay allowed.
        /// </summary>
        /// <param name="pdfFilePath">The file path of the document to protect.</param>
        public void ProtectDocument(string pdfFilePath)
        {
            using(Aspose.Pdf.Document document = new Aspose.Pdf.Document(pdfFilePath))
            {
                DocumentPrivilege documentPrivilege = DocumentPrivilege.ForbidAll;
                // Zero forbids every kind of change, including form filling and annotations.
                documentPrivilege.ChangeAllowLevel = 0;
                documentPrivilege.AllowPrint = true;
                documentPrivilege.AllowDegradedPrinting = true;
                documentPrivilege.AllowCopy = true;
                documentPrivilege.AllowScreenReaders = true;
                documentPrivilege.PrintAllowLevel = 2;

                using(PdfFileSecurity pdfFileSecurity = new PdfFileSecurity(document))
                {
                    // The empty user password lets anyone open the file; the owner password is a
                    // new GUID that is never stored, so the restrictions cannot later be lifted
                    // with it.
                    pdfFileSecurity.EncryptFile(String.Empty, Guid.NewGuid().ToString(), documentPrivilege, KeySize.x128, Algorithm.RC4);
                    // Saving to the path it was loaded from replaces the original file with the
                    // encrypted one.
                    document.Save(pdfFilePath);
                    document.FreeMemory();
                }
            }
        }

        /// <summary>
        /// Converts an XPS file into a PDF file.
        /// </summary>
        /// <param name="xpsPath">The file path of the source XPS document.</param>
        /// <param name="outputPath">The file path of the resulting PDF file.</param>
        /// <param name="documentInfo">The document info to set on the document metadata.</param>
        /// <param name="filePathsToConcatenate">The file paths of documents appended to the end of the resulting file.</param>
        public void Convert(string xpsPath, string outputPath, DocumentInfo documentInfo, IEnumerable<string> filePathsToConcatenate)
        {
            XpsLoadOptions xpsLoadOptions = new XpsLoadOptions();

            using(Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(xpsPath, xpsLoadOptions))
            {
                // The DocumentInfo built on pdfDocument writes straight into its metadata, so the
                // object itself is never used again.
                Aspose.Pdf.DocumentInfo convertedDocumentInfo = new Aspose.Pdf.DocumentInfo(pdfDocument)
                {
                    Author = documentInfo.Author,
                    Subject = documentInfo.Subject,
                    Title = documentInfo.Title
                };

                // Must happen before concatenation, since GlueDocuments works on the file on disk
                // rather than on pdfDocument.
                pdfDocument.Save(outputPath);

                if(filePathsToConcatenate != null && filePathsToConcatenate.Any())
                {
                    foreach(string filePathToConcatenate in filePathsToConcatenate)
                    {
                        // Files are appended in enumeration order, each one being added after
                        // those already glued on; paths that do not exist are skipped.
                        GlueDocuments(outputPath, filePathToConcatenate);
                    }
                }

                pdfDocument.FreeMemory();
            }
        }

        public void Convert(string xpsPath, string outputPath, DocumentInfo documentInfo)
        {
            Convert(xpsPath, outputPath, documentInfo, null);
        }
    }
}

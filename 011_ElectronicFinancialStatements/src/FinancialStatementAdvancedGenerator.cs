/*
 * Carries an electronic financial statement from the XML-only generator through the remaining
 * steps: it validates and builds the FileMetric bridge XML, signs the statement XML with an
 * enveloped XAdES signature, packs statement files into a deflated zip and encrypts that zip with
 * a fresh AES-256 key. It then describes the results in InitRequest and FinishRequest objects that
 * are serialized to XML. Most public methods report through a Status object, catching exceptions
 * and filling Message and Details instead of throwing, while the encrypted-zip method lets
 * exceptions escape. The key and IV returned by the encryption step are the inputs
 * FillInitRequestForEncryptedZipFile wraps with a certificate's RSA key, and that method writes
 * into the PackageSignature created by FillInitRequestForZipFile, so the zip variant runs first.
 * Files under the extracted package directory are kept locked through the shared FileLocker
 * instance and are unlocked only around the steps that rewrite them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Xml;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.FileMetric;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DostawcaDrukowProject.Entities;
using ElectronicFinancialStatements.ExportPdf;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest;
using ElectronicFinancialStatements.Signing;
using ExceptionExtensionProject;
using FileLockerProject;
using StatusOperacji;
using ICSharpCode.SharpZipLib.Zip;
using WPFMessages;
using WzoryDrukowUstawienia;
using Nordazo.XmlTools;
using Nordazo.XmlTools.Signatures;
using FinishRequest = ElectronicFinancialStatements.KasApi.ApiFiles.FinishRequest;

namespace ElectronicFinancialStatements
{
    /// <summary>
    /// Generator sprawozdań finansowych obsługujący pełen cykl generowania sprawozdań finansowych wraz z podpisem, walidacją i wysyłką.
    /// </summary>
    public abstract class FinancialStatementAdvancedGenerator : FinancialStatementXmlOnlyGenerator
    {
        /// <summary>
        /// Eksporter pdf używany przez generator
        /// </summary>
        protected IFormsPdfExporter PackagePdfExporter { get; set; }

        /// <summary>
        /// Obsługuje operacje na podpisach w XML (dodawanie oraz usuwanie)
        /// </summary>
        protected XmlSignaturesManager XmlSignaturesManager { get; }

        /// <summary>
        /// Konstruktor generatora sprawozdań finansowych.
        /// </summary>
        /// <param name="package">Paczka z formularzami formularzy</param>
        /// <param name="formsProvider">Dostawca sprawozdań</param>
        /// <param name="packagePdfExporter">Eksporter pdf używany przez generator</param>
        /// <param name="xmlSignaturesManager">Klasa obsługująca podpisy na XML</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected FinancialStatementAdvancedGenerator(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, IFormsPdfExporter packagePdfExporter, XmlSignaturesManager xmlSignaturesManager) : base(package, formsProvider)
        {
            PackagePdfExporter = packagePdfExporter;
            XmlSignaturesManager = xmlSignaturesManager;
        }

        public abstract bool FileHasMaxNumberOfSignatures(string financialStatementXmlFilePath);

        public abstract bool FileWillHaveToManySignatures(int numberOfExistingSignatures, int numberOfNewSignatures);

        public abstract bool GeneratePdf(string destinationFilePath, bool quietMode);
        
        /// <summary>
        /// Sprawdza poprawność wygenerowanej treści pomostowego pliku XML typu FileMetric (plik FileMetric.xml) - sprawdza zgodność ze schematem.
        /// </summary>
        /// <param name="xmlContent">Wygenerowana zawartość XML typu FileMetric.</param>
        /// <param name="defaultNamespace">Przestrzeń nazw używana jako "domyślna" przy walidacji.</param>
        /// <param name="xmlXsdValidator">Obiekt do walidacji xsd</param>
        /// <param name="parentWindow">Okno nadrzędne dla wyświetlanych komunikatów</param>
        /// <returns>Czy wygenerowana zawartość pliku metric jest poprawna względem swojego schematu</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIfFinancialStatementFileMetricXmlContentIsValid(string xmlContent, string defaultNamespace, IXmlXsdValidator xmlXsdValidator, Window parentWindow)
        {
            // Both stay null when the package's main form is not a PackageForm or when the
            // provider has no open form for its Id, and either case leads to the error branch
            // below.
            OtwartyDruk curentOpenForm = null;
            FileMetricInfo fileMetricInfo = null;

            bool success = false;
            // The pattern match covers a null main form as well as a form of another type, because
            // only a PackageForm has the Id used to fetch the open form from the provider.
            if (Package.GetMainForm() is PackageForm currentMainForm)
            {
                curentOpenForm = FormsProvider.DrukPobierz(currentMainForm.Id);
            }

            // The null-conditional chain turns any missing link (open form, its Druk, or its
            // ElectronicFinancialStatements part) into a null FileMetricInfo, so the single check
            // below handles all of them.
            fileMetricInfo = curentOpenForm?.Druk?.ElectronicFinancialStatements?.FileMetricInfo;

            if (fileMetricInfo == null)
            {
                // The message is shown to the user in the given window and success stays false, so
                // the caller only receives false with no further detail.
                Error.Show(Texts.ElectronicFinancialStatements.MissingFormulaToGenerateFileMetricXml, parentWindow);
            }
            else
            {
                // The schema path is resolved against the open form's own files directory, so each
                // form definition supplies its own FileMetric schema.
                string xdsFilePath = fileMetricInfo.GetPathToXdsFile(curentOpenForm.FormFilesDirectory);

                // Delegates to the inherited schema check, and its result becomes the return value
                // unchanged.
                success = CheckIfXmlContentIsValid(xmlContent, xdsFilePath, defaultNamespace, xmlXsdValidator, parentWindow);
            }

            return success;
        }

        /// <summary>
        /// Sprawdza nową strukturę pliku pomostowego typu FileMetric na podstawie zawartości przekazanego pliku.
        /// </summary>
        /// <param name="xmlContent">Zawartość Xml'a typu FileMetric</param>
        /// <returns>Status zwierający informację o aktualnej strukturze pliku pomostowego</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status CheckIfFinancialStatementFileMetricContentHasActualStructure(string xmlContent)
        {
            // LoadXml throws XmlException on malformed content, and nothing here catches it, so
            // the caller gets the exception instead of a failed Status.
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlContent);

            // Walks past the XML declaration to the next node, normally the root element; for
            // content that starts with a declaration followed by a Root element, the loop stops at
            // Root.
            XmlNode xmlNode = xmlDocument.FirstChild;

            while (xmlNode.NodeType == XmlNodeType.XmlDeclaration)
            {
                xmlNode = xmlNode.NextSibling;
            }

            // Builds an absolute path starting at whatever root element the document actually has
            // and then descending into the template root element and the actual-structure element
            // named in Texts. For a root called Root this gives /Root/<template root>/<actual
            // structure>. LocalName drops any prefix on the root, and unprefixed names in the path
            // match only elements without a namespace.
            string xPathToNewStructure = "/" + xmlNode.LocalName + $"/{Texts.ElectronicFinancialStatements.FileMetricTemplateRootElement}/{Texts.ElectronicFinancialStatements.FileMetricTemplateActualStructureElement}";
            XmlNode containerWithNewActualStructure = xmlDocument.SelectSingleNode(xPathToNewStructure);

            // The presence of that node is the only test; its content is not inspected at all.
            bool success = containerWithNewActualStructure != null;
            
            if (success)
            {
                return new Status(success);
            }

            // A missing node is treated as the older FileMetric layout, and the returned message
            // asks the user to add a new document.
            return new Status(success, Texts.ElectronicFinancialStatements.MetricFileHasOldFormatPleaseAddNewDocumentToEdocuments);
        }

        /// <summary>
        /// Tworzy pomostowy plik XML typu FileMetric na podstawie otwartego sprawozdania oraz załączonych plików
        /// </summary>
        /// <param name="financialStatementFile">Plik sprawozdania</param>
        /// <param name="additionalDocuments">Dodatkowe dokumenty</param>
        /// <param name="signaturesAdditionalInformation">Informacje dodatkowe dotyczące podpisu osób</param>
        /// <param name="financialStatementApprovalDate">Data zatwierdzenia sprawozdania</param>
        /// <param name="subjectEmailAddress">Adres email podmiotu</param>
        /// <param name="xmlContentInfo">Parametry wygenerowanej treści pliku XML typu FinancialStatement</param>
        /// <returns>Status operacji tworzenia pliku FileMetric</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status GenerateFinancialStatementFileMetricXml(
            FinancialStatementFile financialStatementFile, 
            IEnumerable<Document> additionalDocuments,
            IEnumerable<SigningPerson> signaturesAdditionalInformation,
            DateTime financialStatementApprovalDate,
            string subjectEmailAddress,
            out FinancialStatementXmlContentInfo xmlContentInfo)
        {
            // Starts as a failure so every early return reports failure unless a later step marks
            // success.
            var status = new Status(false);
            // The out parameter has to be assigned before the early return below, so it is set to
            // null up front.
            xmlContentInfo = null;

            OtwartyDruk currentOpenForm = null;
            if (Package.GetMainForm() is PackageForm currentMainForm)
            {
                currentOpenForm = FormsProvider.DrukPobierz(currentMainForm.Id);
            }

            FileMetricInfo fileMetricInfo = currentOpenForm?.Druk?.ElectronicFinancialStatements?.FileMetricInfo;

            if (fileMetricInfo == null)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.MissingFormulaToGenerateFileMetricXml;
                return status;
            }

            // Locks on the extracted package directory are released only for the duration of the
            // generation call below and are restored straight after it.
            FileLocker.Instancja.UnlockLockedFiles(Package.PathToExtractedPackage);

            // The open form builds the content itself, using the assembly at the path taken from
            // FileMetricInfo, the provider creator type and both package paths; its own status
            // replaces the one created above.
            xmlContentInfo = currentOpenForm.GetFinancialStatementFileMetricXml(
                financialStatementFile, 
                additionalDocuments, 
                signaturesAdditionalInformation,
                financialStatementApprovalDate,
                subjectEmailAddress,
                typeof(DostawcaDrukowDruki.Entities.DrukiFormsProviderCreator),
                fileMetricInfo.GetPathToAssembly(currentOpenForm.FormFilesDirectory),
                Package.PathToPackageFile, 
                Package.PathToExtractedPackage, 
                out status);

            // Every file in the directory is locked again, opened for reading only.
            FileLocker.Instancja.LockFilesInDirectory(Package.PathToExtractedPackage, FileMode.Open, FileAccess.Read);

            // A successful status that came with no content, or only whitespace, is downgraded to
            // a failure with a general message and an empty-content detail.
            if(status.Success && (xmlContentInfo == null || string.IsNullOrWhiteSpace(xmlContentInfo.StatementObjectAsXml)))
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingFileMetricXml;
                status.Details = Texts.ElectronicFinancialStatements.EmptyFileMetricXml;
            }

            // Only a status that is still successful gets the success message, so failures keep
            // the message set by the form or by the check above.
            if (status.Success)
            {
                status.Success = true;
                status.Message = Texts.ElectronicFinancialStatements.GeneratingFileMetricXmlSucceeed;
            }

            return status;
        }
        
        /// <summary>
        /// Sprawdza, czy wygenerowane podpisy nie posiadają podpisów, w przypadku otworzonego podpisanego sprawozdania finansowego, wygenerowany aktualnym formularzem
        /// </summary>
        /// <param name="xmlSignatures">Wybrane podpisy do sprawdzenia</param>
        public abstract Status CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(IEnumerable<string> xmlSignatures);

        /// <summary>
        /// Sprawdza, czy dodanie pliku PDF do sprawozdania będzie oznaczało przekroczenie maksymalnego rozmiaru pliku obsługiwanego przez platformę
        /// </summary>
        /// <param name="shouldAttach">Zwraca <c>true</c>, gdy żadna z przyczyn sprawdzenia nie znalazła się po stronie użytkownika, co 
        /// uniemożliwia jej załączenie. Zwracana jest wartość <c>false</c>, gdy przyczyna braku możliwości dołączenia pliku sprawozdania 
        /// jest po stronie użytkownika (i użytkownik nie pozwala na dołączenie pliku sprawozdania). Wartość TRUE to przy każdym zwróceniu jedynie błąd walidacji programu (lub wyjątki), a nie błąd samej platformy</param>
        /// <returns>Informacja, czy należy dodać wygenerowany plik PDF do respozytorium sprawozdania</returns>
        public abstract Status CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldAttach);

        /// <summary>
        /// Podpisuje wygenerowany wcześniej dokument XML podpisem XAdES.
        /// </summary>
        /// <param name="sourceXmlFilePath">Ścieżka do pliku XML otwartego dokumentu. Używana do sprawdzenia istnienia dokumentu i pobrania nazwy pliku</param>
        /// <param name="destinationXmlFilePath">Ścieżka do docelowego pliku XML otwartego dokumentu</param>
        /// <param name="certificate">Certyfikat używany do podpisywania</param>
        /// <param name="financialStatementFileSizeValidator">Walidator rozmiaru sprawozdania</param>
        /// <returns>Status operacji podpisania dokumentu XML</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status SignXml(
            string sourceXmlFilePath, 
            string destinationXmlFilePath, 
            X509Certificate2 certificate, 
            IFinancialStatementFileSizeValidator financialStatementFileSizeValidator)
        {
            // Starts as failure; every return path either replaces it or updates its fields.
            var status = new Status(false);
            var tempDirName = string.Empty;

            try
            {
                // Signing goes into a new GUID-named directory under the configured temporary
                // path, so the destination is untouched until the signed copy has passed the size
                // check.
                tempDirName = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                
                if(!Directory.Exists(tempDirName))
                    Directory.CreateDirectory(tempDirName);

                // The signed temporary copy keeps the source file name; for example, a source
                // named statement.xml is signed into <temp>/<guid>/statement.xml.
                var sourceXmlFileName = Path.GetFileName(sourceXmlFilePath);
                var tempFilePath = Path.Combine(tempDirName, sourceXmlFileName);

                // Writes an enveloped XAdES signature into the temporary file. A failed signing
                // status is returned as it is, while the finally block still relocks the source
                // and deletes the temporary directory.
                status = new SignerXadesEnveloped(certificate, sourceXmlFilePath, tempFilePath, true).SignDocument(true);

                if (!status.Success)
                {
                    return status;
                }

                // The size limit is checked on the signed file, which includes the added
                // signature; an oversized result leaves the destination untouched and passes the
                // validator's message on as Details.
                var financialStatementMaxFileSizeStatus = financialStatementFileSizeValidator.CheckFinancialStatementXmlFileMaxSize(tempFilePath);

                if (!financialStatementMaxFileSizeStatus.Success)
                {
                    status.Success = false;
                    status.Message = Texts.ElectronicFinancialStatements.GeneralSigningError;
                    status.Details = financialStatementMaxFileSizeStatus.Message;
                    return status;
                }

                // The lock on the source file's stream is released before the destination is
                // written, and File.Copy may overwrite an existing destination.
                FileLocker.Instancja.UnlockFileStream(sourceXmlFilePath);
                File.Copy(tempFilePath, destinationXmlFilePath, true);
                status.Success = true;
                status.Message = Texts.ElectronicFinancialStatements.XmlDocumentHasBeenSigned;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.GeneralSigningError;
                status.Details = ex.ErrorInfo();
            }
            finally
            {
                // Runs on every path, including failures: the source is opened for reading again
                // and handed to FileLocker, so it ends up locked whether or not signing succeeded.
                FileLocker.Instancja.LockFileStream(File.OpenRead(sourceXmlFilePath));

                if (!string.IsNullOrWhiteSpace(tempDirName) && Directory.Exists(tempDirName))
                {
                    try
                    {
                        // Removing the temporary directory is best effort; any exception is
                        // swallowed so cleanup never changes the returned status.
                        Directory.Delete(tempDirName, true);
                    }
                    catch
                    {
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Skompresowanie plików ze wskazanej ścieżki będących plikami zewnętrznymi.
        /// </summary>
        /// <param name="filesToZip">Lista wszystkich plików do spakowania</param>
        /// <param name="zipFilePath">Ścieżka do utworzonej paczki z plikami</param>
        /// <returns>Status operacji tworzenia spakowanego pliku z załącznikami sprawozdania</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status CreateZipFileWithStatementFiles(IEnumerable<string> filesToZip, string zipFilePath)
        {
            // Stays false if any listed file is missing or any I/O step fails; in that case the
            // exception's message and details are copied into the status.
            Status status = new Status(false);

            try
            {
                // File.Create truncates an existing file at zipFilePath, and disposing the
                // ZipOutputStream at the end of the using block also closes that file.
                using (ZipOutputStream outputStream = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    // Level 9 is the strongest Deflate setting, trading speed for a smaller
                    // archive.
                    outputStream.SetLevel(9);

                    // Each path becomes one entry named only by its file name, so two inputs with
                    // the same name from different folders produce entries with the same name.
                    foreach (string filesToZipPath in filesToZip)
                    {
                        FileInfo fileToZip = new FileInfo(filesToZipPath);
                        ZipEntry entry = CreateZipEntry(fileToZip);

                        outputStream.PutNextEntry(entry);

                        CopyFileDataIntoZipOutputStream(outputStream, fileToZip.FullName);
                    }

                    // Finish writes the archive's closing directory, so an empty filesToZip still
                    // gives a complete archive with no entries.
                    outputStream.Finish();
                    outputStream.Close();

                    status.Success = true;
                }
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = e.Message;
                status.Details = ExceptionExtension.ErrorInfo(e);
            }
            
            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZipEntry CreateZipEntry(FileInfo file)
        {
            // A missing file aborts the whole archive: the exception leaves the loop and is caught
            // in CreateZipFileWithStatementFiles, which reports failure.
            if (!file.Exists)
            {
                throw new FileNotFoundException(Texts.ElectronicFinancialStatements.MissingFileWhenCreatingZipEntry(file.FullName));
            }

            var compressionMethod = CompressionMethod.Deflated;

            // Only the bare file name is stored, so no folder structure is kept inside the
            // archive.
            return new ZipEntry(file.Name)
            {
                CompressionMethod = compressionMethod
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyFileDataIntoZipOutputStream(ZipOutputStream outputStream, string fileSource)
        {
            using (FileStream inputStream = File.OpenRead(fileSource))
            {
                int sourceBytes;
                // Copies in 4096-byte chunks; for example, a 10000-byte file is read as 4096, 4096
                // and 1808 bytes, and then a final read returns 0.
                var buffer = new byte[4096];

                do
                {
                    sourceBytes = inputStream.Read(buffer, 0, buffer.Length);
                    // On the final pass the read returns 0, so the write adds nothing and the loop
                    // condition then ends the copy.
                    outputStream.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status CreateEncryptedZipFileWithStatementAndMetricFiles(string sourceZipFilePath, string destinationZipFilePath, out byte[] encryptionKey, out byte[] initializationVector)
        {
            // Declared outside the try so the finally block can dispose the AES object even when
            // key setup or encryption throws.
            Aes encryptKey = default(Aes);
            Status status;

            try
            {
                // There is no catch here, so exceptions from key setup escape to the caller, while
                // errors inside EncryptFile come back as a failed Status.
                encryptKey = Aes.Create();

                // Fills the out parameters with the key and IV used for this file; they are the
                // only copies the caller receives, and decrypting the output requires both.
                SetStartingValues(encryptKey, out encryptionKey, out initializationVector);

                status = EncryptFile(sourceZipFilePath, destinationZipFilePath, encryptKey);
            }
            finally
            {
                encryptKey?.Dispose();
            }

            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetStartingValues(Aes key, out byte[] encryptionKey, out byte[] initializationVector)
        {
            // AES with a 256-bit key and 128-bit blocks in CBC mode with PKCS7 padding. Setting
            // KeySize discards any current key, so reading Key below produces a fresh random
            // 32-byte key.
            key.KeySize = 256;
            key.BlockSize = 128;
            key.Mode = CipherMode.CBC;
            key.Padding = PaddingMode.PKCS7;
            // The IV is replaced with 16 bytes from the cryptographic random generator, which
            // matches the 128-bit block size.
            key.IV = RandomBytes(16);
            encryptionKey = key.Key;
            initializationVector = key.IV;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[]	RandomBytes(int size)
        {
            // Allocates an array of the requested length and fills all of it from the system
            // cryptographic random generator; a size of 16 gives the IV.
            var data = new byte[size];

            using (var cryptoRandom = new RNGCryptoServiceProvider())
            {
                cryptoRandom.GetBytes(data);
            }

            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status EncryptFile(string sourceZipFilePath, string destinationZipFilePath, Aes encryptionKey)
        {
            Status status = new Status(false);

            try
            {
                // FileMode.Open makes a missing source zip throw, and that failure comes back
                // through the status; the destination is created, or truncated if it already
                // exists.
                using (FileStream sourceFile = new FileStream(sourceZipFilePath, FileMode.Open))
                {
                    using (FileStream destinationFile = new FileStream(destinationZipFilePath, FileMode.Create))
                    {
                        // Disposing the CryptoStream flushes the last padded block, so the output
                        // is complete only once this block closes. With PKCS7 the output length is
                        // the input rounded up to the next multiple of 16: 100 bytes become 112,
                        // and exactly 112 become 128.
                        using (CryptoStream encryptionStream = new CryptoStream(destinationFile, encryptionKey.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            // Reads the source in 1 MB chunks and passes each chunk to the
                            // encryptor exactly as read.
                            byte[] buffer = new byte[1024 * 1024];
                            int amountRead;
                            while ((amountRead = sourceFile.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                encryptionStream.Write(buffer, 0, amountRead);
                            }
                        }
                    }
                }

                // Reached only after all three streams have been closed, so success means the
                // encrypted file was fully written.
                status.Success = true;
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Details = exception.ErrorInfo();
                status.Message = exception.Message;
            }

            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillInitRequestForZipFile(InitRequest initRequest, FinancialStatementFile zipFinancialStatementFile)
        {
            // Replaces any existing PackageSignature with one that describes the plain zip: its
            // source file name, its size as text, and the MD5 and SHA-256 values taken from
            // FileHashInfo as they are, without recomputing them.
            initRequest.PackageSignature = new PackageSignatureType()
            {
                Package = new PackageSignatureTypePackage()
                {
                    Value = zipFinancialStatementFile.File.SourceFileName
                },
                FileHash = new FileHashType()
                {
                    FileSize = zipFinancialStatementFile.FileHashInfo.FileSize.ToString(),
                    HashMD5 = new FileHashTypeHashMD5()
                    {
                        Value = zipFinancialStatementFile.FileHashInfo.Md5Hash
                    },
                    HashSHA = new FileHashTypeHashSHA()
                    {
                        Value = zipFinancialStatementFile.FileHashInfo.Sha256Hash
                    }
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillInitRequestForEncryptedZipFile(InitRequest initRequest, FinancialStatementFile encryptedZipFinancialStatementFile, byte[] encryptionKey, byte[] initializationVector, X509Certificate2 certToEncryptKey)
        {
            // Writes into the PackageSignature set by FillInitRequestForZipFile, listing the
            // encrypted zip as the only file signature with its own size and hashes.
            initRequest.PackageSignature.FileSignatureList = new PackageSignatureTypeFileSignatureList()
            {
                FileSignature = new FileSignatureType()
                {
                    FileName = encryptedZipFinancialStatementFile.File.SourceFileName,
                    FileHash = new FileHashType()
                    {
                        FileSize = encryptedZipFinancialStatementFile.FileHashInfo.FileSize.ToString(),
                        HashMD5 = new FileHashTypeHashMD5()
                        {
                            Value = encryptedZipFinancialStatementFile.FileHashInfo.Md5Hash
                        },
                        HashSHA = new FileHashTypeHashSHA()
                        {
                            Value = encryptedZipFinancialStatementFile.FileHashInfo.Sha256Hash
                        }
                    }
                }
            };

            RSACryptoServiceProvider rsaEncryptionKey = null;
            byte[] encryptionKeyEncoded;
            try
            {
                // The AES key is wrapped with the certificate's RSA public key. The cast requires
                // an RSACryptoServiceProvider, otherwise an InvalidCastException propagates, and
                // passing false selects PKCS#1 v1.5 padding instead of OAEP.
                rsaEncryptionKey = (RSACryptoServiceProvider)certToEncryptKey.PublicKey.Key;
                encryptionKeyEncoded = rsaEncryptionKey.Encrypt(encryptionKey, false);
            }
            finally
            {
                // Runs even when the cast or the encryption throws, so the provider is disposed
                // before the exception reaches the caller.
                rsaEncryptionKey?.Dispose();
            }
            
            // The IV and the wrapped key are both sent as Base64 text, and the IV itself is not
            // encrypted; the algorithm element is created with only its parameterless constructor.
            initRequest.Encryption = new EncryptionType()
            {
                EncryptionInitializationVector = new EncryptionTypeEncryptionInitializationVector()
                {
                    Value = Convert.ToBase64String(initializationVector)
                },
                EncryptionAlgorithm = new EncryptionAlgorithmType(),
                EncryptionKey = new EncryptionTypeEncryptionKey()
                {
                    Value = Convert.ToBase64String(encryptionKeyEncoded)
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status GenerateInitRequestXml(InitRequest kasInitRequest, out FinancialStatementXmlContentInfo xmlContentInfo)
        {
            // Created before the try so that, on failure, the caller still receives an instance,
            // just without content set here.
            var status = new Status(false);
            xmlContentInfo = new FinancialStatementXmlContentInfo();

            try
            {
                // No indentation and an XML declaration at the top, and XmlGenerator produces the
                // content as UTF-8.
                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    Indent = false,
                    OmitXmlDeclaration = false
                };

                // The serializer's namespaces come from the request type together with the
                // encoding named in Texts, and the same type supplies the root namespace stored
                // next to the content.
                xmlContentInfo.StatementObjectAsXml 
                    = XmlGenerator.GenerateXmlWithUtf8(kasInitRequest, settings, false, 
                        Namespacer.GetNamespacesForXmlSerializer(Texts.ElectronicFinancialStatements.KasApiRequestEncoding, kasInitRequest.GetType()));

                xmlContentInfo.PrzestrzenNazw = Namespacer.GetRootNamespace(kasInitRequest.GetType());

                status.Success = true;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.GeneralErrorWhileCreatingInitRequestXml;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Tworzy żądanie typu FinishRequest
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FinishRequest.FinishRequest CreateFinishRequest(string referenceNumber, string zipFileNameWithStatementAndFiles, string encryptedZipFileNameWithStatementAndFiles)
        {
            // Built from names only: the plain zip's name as the package and the encrypted zip's
            // name as the single file signature, with no sizes or hashes, unlike the init request.
            FinishRequest.FinishRequest result = new FinishRequest.FinishRequest()
            {
                ReferenceNumber = referenceNumber,
                PackageSignature = new FinishRequest.PackageSignatureType()
                {
                    PackageName = zipFileNameWithStatementAndFiles,
                    FileSignatureList = new FinishRequest.PackageSignatureTypeFileSignatureList()
                    {
                        FileSignature = new FinishRequest.FileSignatureType()
                        {
                            FileName = encryptedZipFileNameWithStatementAndFiles
                        }
                    }
                }
            };
            return result;
        }

        /// <summary>
        /// Generuje zawartość dokumentu XML typu FinishRequest
        /// </summary>
        /// <param name="kasFinishRequest">Żądanie typu FinishRequest</param>
        /// <param name="xmlContentInfo">Informacje o zawartości wygenerowanego dokumentu XML</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Status GenerateFinishRequestXml(FinishRequest.FinishRequest kasFinishRequest, out FinancialStatementXmlContentInfo xmlContentInfo)
        {
            var status = new Status(false);
            xmlContentInfo = new FinancialStatementXmlContentInfo();

            try
            {

                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    Indent = false,
                    OmitXmlDeclaration = false
                };

                // Serialized the same way as the init request, using the encoding from Texts and
                // namespaces derived from the FinishRequest type.
                xmlContentInfo.StatementObjectAsXml = XmlGenerator.GenerateXmlWithUtf8(kasFinishRequest, settings, null,
					Namespacer.GetNamespacesForXmlSerializer(Texts.ElectronicFinancialStatements.KasApiRequestEncoding, kasFinishRequest
						.GetType()));
                    
                    
                xmlContentInfo.PrzestrzenNazw = Namespacer.GetRootNamespace(kasFinishRequest.GetType());

                status.Success = true;
                // Unlike GenerateInitRequestXml, a successful run here also sets a message.
                status.Message = Texts.ElectronicFinancialStatements.KasApiFinishRequestXmlContetntHasBeenCreated;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.KasApiGeneralErrorWhileCreatingFinishRequestXml;
                status.Details = ex.ErrorInfo();
            }
            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIfFinancialStatementIsForSzb()
        {
            // The whole check is delegated to the forms provider, and no state of this generator
            // is used.
            return FormsProvider.IsFinancialStatementForSamorzadowyZakladBudzetowy();
        }
    }
}

/*
 * Turns the data of one prepared, encrypted JPK file into two XML files in its DocumentPath
 * folder: a record of this object and an InitUpload request. The constructor only stores values.
 * GenerateInitUpload builds a new InitUploadType in the shared initUploadType field, then fills
 * its encryption key and document list through the private helpers. It saves the record first and
 * writes the InitUpload XML only when that save succeeds. GetCode is a standalone text-to-number
 * helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ExceptionExtensionProject;
using DostawcaDrukowProject.Helpers;
using StatusOperacji;
using WzoryDrukowUstawienia;

namespace IxraVo.JPK.Classes
{
    /// <summary>
    /// Klasa odpowiedzialna za wykonanie pliku do weryfikacji JPK
    /// </summary>
    [XmlRoot(ElementName = "JpkDocumentToolsForSending")]
    public class JpkDocumentTools : JpkDocumentToolsForSending
    {
        private readonly string fileName;
        private readonly string encryptionKey;
        private readonly string hashValueValue;
        private readonly string fileSignatureHashValue;
        private readonly string IVValue;
        private readonly string fileSignature;
        private readonly long fileSignatureContentLength;
        private readonly long uploadFileLength;
        private readonly string formCode;
        private readonly string schemaVersion;
        private readonly string systemCode;
        private readonly string documentType;
        /// <summary>
        /// Shared by GenerateInitUpload and the private helpers. Each helper writes into it, so it
        /// must be created before any of them runs.
        /// </summary>
        private NORDAZO.JPK.InitUploadType initUploadType;

        /// <summary>
        /// Largest encrypted JPK file that one upload takes (60 MB).
        /// </summary>
        public const int MaxFileSize = 60 * 1024 * 1024;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to build this type. With it, every
        /// private field stays null or zero.
        /// </summary>
        public JpkDocumentTools()
        {
        }

        /// <summary>
        /// The data of one prepared JPK file: its folder, names, encryption key and IV, hashes, lengths, encrypted
        /// content and form code, from which GenerateInitUpload writes the InitUpload request.
        /// </summary>
        public JpkDocumentTools(string documentPath, string fileName, string fileSignature, string encryptionKey, string ivValue,
            string fileSignatureHashValue, string hashValue, long uploadFileLength, long fileSignatureContentLength, byte[] encryptedAes,
            string formCode, string systemCode, string schemaVersion, string documentType)
        {
            this.DocumentPath = documentPath;
            this.fileName = fileName;
            this.fileSignature = fileSignature;
            this.encryptionKey = encryptionKey;
            this.IVValue = ivValue;
            this.fileSignatureHashValue = fileSignatureHashValue;
            this.hashValueValue = hashValue;
            this.uploadFileLength = uploadFileLength;
            this.fileSignatureContentLength = fileSignatureContentLength;
            this.EncryptedAES = encryptedAes;
            this.formCode = formCode;
            this.systemCode = systemCode;
            this.schemaVersion = schemaVersion;
            this.documentType = documentType;
        }

        /// <summary>
        /// Wykonywanie obiektu safeT
        /// </summary>
        public StatusOperacji.Status GenerateInitUpload(string documentId)
        {
            // A new instance on each call, so values from an earlier call don't carry over.
            initUploadType = new NORDAZO.JPK.InitUploadType();

            // The type is set only when the stored string equals the enum name JPKAH. Any other
            // value, null included, leaves the default that InitUploadType starts with.
            if (documentType == NORDAZO.JPK.InitUploadTypeDocumentType.JPKAH.ToString())
            {
                initUploadType.DocumentType = NORDAZO.JPK.InitUploadTypeDocumentType.JPKAH;
            }

            // Must follow the creation of initUploadType above, since both helpers assign into it.
            SetEncryptionKey();

            SetInitUploadTypeDocumentList();

            // Both names join a prefix, the id, the same postfix and the XML extension. They
            // differ only in prefix, so one id gives a matching pair of files.
            string documentName = Ustawienia.PrefiksJpkDocumentToolsJPK + documentId + Ustawienia.PostfiksPlikuJPK + Ustawienia.XmlExtension;
            string initUploadName = Ustawienia.PrefiksInitUploadJPK + documentId + Ustawienia.PostfiksPlikuJPK + Ustawienia.XmlExtension;

            // The record is written before the InitUpload file. On failure the InitUpload file is
            // skipped and the failed status goes back. The returned status reports only this first
            // save.
            StatusOperacji.Status status = this.SaveJpkDocumentTools(Path.Combine(this.DocumentPath, documentName));
            if (status.Success)
            {
                SaveInitUploadXml(Path.Combine(this.DocumentPath, initUploadName));
            }

            return status;
        }

        private void SetEncryptionKey()
        {
            NORDAZO.JPK.InitUploadTypeEncryptionKey encryptionKey = new NORDAZO.JPK.InitUploadTypeEncryptionKey();
            encryptionKey.Value = this.encryptionKey;

            initUploadType.EncryptionKey = encryptionKey;
        }

        private void SetInitUploadTypeDocumentList()
        {
            initUploadType.DocumentList = new NORDAZO.JPK.ArrayOfDocumentType();

            NORDAZO.JPK.ArrayOfDocumentTypeDocument document = GetDocument();

            initUploadType.DocumentList.Document = document;
        }

        private NORDAZO.JPK.ArrayOfDocumentTypeDocument GetDocument()
        {
            NORDAZO.JPK.ArrayOfDocumentTypeDocument document = new NORDAZO.JPK.ArrayOfDocumentTypeDocument();

            // The form code value carries the system code and schema version given to the
            // constructor.
            document.FormCode = new NORDAZO.JPK.DocumentTypeFormCode();
            document.FormCode.systemCode = systemCode;
            document.FormCode.schemaVersion = schemaVersion;
            document.FormCode.Value = formCode;

            document.FileName = fileName;
            // Uses the upload file's length. The signature entry below uses the separate signature
            // content length.
            document.ContentLength = uploadFileLength;

            document.HashValue = new NORDAZO.JPK.DocumentTypeHashValue();
            document.HashValue.Value = hashValueValue;

            document.FileSignatureList = new NORDAZO.JPK.DocumentTypeFileSignatureList();
            // Matches the single signature added below.
            document.FileSignatureList.filesNumber = 1;

            ((NORDAZO.JPK.ArrayOfFileSignatureTypePackaging)((NORDAZO.JPK.ArrayOfFileSignatureType)document.FileSignatureList).Packaging).Item = new NORDAZO.JPK.ArrayOfFileSignatureTypePackagingSplitZip();
            ((NORDAZO.JPK.EncryptionAESIVType)((NORDAZO.JPK.ArrayOfFileSignatureTypeEncryptionAES)((NORDAZO.JPK.ArrayOfFileSignatureTypeEncryption)((NORDAZO.JPK.ArrayOfFileSignatureType)document.FileSignatureList).Encryption).Item).IV).Value = IVValue;
            
            // The list holds exactly one signature, the one built by GetFileSignature with ordinal
            // number 1.
            document.FileSignatureList.FileSignature = new List<NORDAZO.JPK.FileSignatureType>();
            document.FileSignatureList.FileSignature.Add(GetFileSignature());

            return document;
        }

        private NORDAZO.JPK.FileSignatureType GetFileSignature()
        {
            NORDAZO.JPK.FileSignatureType fileSignatureType = new NORDAZO.JPK.FileSignatureType() { OrdinalNumber = 1 };

            fileSignatureType.FileName = fileSignature;
            // FileSignatureType takes an int, so the long is narrowed. A length up to MaxFileSize
            // (62,914,560 bytes) keeps its value.
            fileSignatureType.ContentLength = (int)fileSignatureContentLength;

            fileSignatureType.HashValue.Value = fileSignatureHashValue;

            return fileSignatureType;
        }

        private void SaveInitUploadXml(string fullName)
        {
            String output = null;

            // The serializer is built from the object's runtime type.
            XmlSerializer xmlSerializer = new XmlSerializer(initUploadType.GetType());

            using (var sww = new Utf8StringWriter())
            {
                xmlSerializer.Serialize(sww, initUploadType);
                output = sww.ToString();
            }

            // The finished XML text is written to fullName by Klasy.Narzedzia.ZapiszPlikXml.
            Klasy.Narzedzia.ZapiszPlikXml(output.ToString(), fullName);
        }

        /// <summary>
        /// Konwertowanie tekstu kodu na liczbę
        /// </summary>
        /// <returns> Wyliczony kod </returns>
        /// <param name="textCode">Tekst kodu</param>
        public static int GetCode(string textCode)
        {
            // Returned unchanged for null or empty input. For example, null gives -1, "12" gives
            // 12, and "abc" gives 0, because TryParse sets its out value to 0 when parsing fails.
            int code = -1;

            try
            {
                if (String.IsNullOrEmpty(textCode) == false)
                {
                    int.TryParse(textCode, out code);                   
                }
            }
            catch
            {
            }

            return code;           
        }

         /// <summary>
        /// Zapisywanie pliku bezpieczeństwa do pliku
        /// </summary>
        /// <returns> Status wykonania zapisu </returns>
        /// <param name="path">Pełna ścieżka do zapisu</param>
        public StatusOperacji.Status SaveJpkDocumentTools(string path)
        {
            // Starts as success and is changed only in the catch block.
            StatusOperacji.Status s = new StatusOperacji.Status(true);
            try
            {
                // StreamWriter creates the file or overwrites an existing one at path.
                using (TextWriter textWriter = new StreamWriter(path))
                {
                    // XmlSerializer writes only public members, so the private fields above are
                    // left out. The root element takes the JpkDocumentToolsForSending name from
                    // XmlRoot.
                    XmlSerializer serializer = new XmlSerializer(typeof(JpkDocumentTools));

                    serializer.Serialize(textWriter, this);
                    textWriter.Close();
                }
            }
            catch (Exception e)
            {
                // Any failure in opening, serializing or writing ends up here. It becomes a failed
                // status, and no exception is thrown to the caller.
                s.Success = false;
                s.Message = (string)"Wystąpił nieoczekiwany błąd! Zapis(SaveJpkDocumentTools)";
                // The exception's details come from the ErrorInfo extension.
                s.Details = e.ErrorInfo();
            }
            return s;
        }
    }
}

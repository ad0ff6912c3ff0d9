/*
 * Stores the files of one electronic financial statement flow under a fixed subfolder and offers
 * every concrete format for additional files. The constructor installs its own relations manager,
 * then fills the format list from the enum and the settings. Each Save override hands the
 * inherited SaveFile a file kind together with a fixed API file name, so a kind and its name
 * always travel as a pair. The XML saves pass a content object, while the zip saves pass a file
 * path.
 */
using System;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ExternalAttachments.Entities;
using StatusOperacji;
using DrukProject.ExternalAttachments.Enums;
using WzoryDrukowUstawienia;
using System.Xml.Serialization;

namespace DrukProject.ElectronicFinancialStatements.FilesInfo
{
    /// <summary>
    /// Registers FilesManager as a known type with XmlSerializer for this class.
    /// </summary>
    [XmlInclude(typeof(FilesManager))]
    public class KasFilesManager : FilesManager
    {

        public KasFilesManager()
        {
            // Set before the formats are filled, so the relations manager is in place whatever the
            // format step does.
            FilesRelationsManager = new KasFileRelationsManager();
            InitAvailableAdditionalFilesFormats();
        }

        /// <summary>
        /// The value is fixed in the getter, so it is kept out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public override string SubdirectoryFolderPath
        {
            get { return "żestwo2004"; }
        }

        private void InitAvailableAdditionalFilesFormats()
        {
            // ANY and NONE are left out, so every concrete format is offered, each with the same
            // file name pattern from the settings.
            var formats = ((AvailableFormats[])Enum.GetValues(typeof(AvailableFormats))).Where(x => x != AvailableFormats.ANY && x != AvailableFormats.NONE);
            // If the enum held only ANY and NONE, the loop would be skipped and no format would be
            // offered.
            if (formats != null && formats.Any())
            {
                foreach (var format in formats)
                {
                    // na razie na sztywno - bez zmian
                    AvailableAdditionalFilesFormats.Add(new AvailableFormat(format, Ustawienia.AttachmentFileNamePatternForFinancialStatementAdditionalDocumentFiles.Pattern));
                }
            }
        }
        /// <summary>
        /// Pairs the file-metric kind with its API file name. The saves below follow the same
        /// pattern, each with its own kind and name.
        /// </summary>
        public override Status SaveNewFinancialStatementFileMetricAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return SaveFile(FileKind.FILE_METRIC_XML_FILE, ElectronicFinancialStatementApiFileNames.FileMetricXmlFileName, xmlContentInfo, true);
        }

        /// <summary>
        /// Passes the path of an existing zip rather than XML content, but keeps the same
        /// kind-to-name pairing.
        /// </summary>
        public override Status SaveZipFileWithStatementAndMetric(string zipFilePath)
        {
            return SaveFile(FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC, ElectronicFinancialStatementApiFileNames.ZipFileNameWithStatementAndFileMetric, zipFilePath, true);
        }

        public override Status SaveEcryptedZipFileWithStatementAndMetric(string zipFilePath)
        {
            return SaveFile(FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC, ElectronicFinancialStatementApiFileNames.EncryptedZipFileNameWithStatementAndFileMetric, zipFilePath, true);
        }

        public override Status SaveInitRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return SaveFile(FileKind.INIT_REQUEST_XML_FILE, ElectronicFinancialStatementApiFileNames.InitRequestXmlFileName, xmlContentInfo, true);
        }

        public override Status SaveFinishRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return SaveFile(FileKind.FINISH_REQUEST_XML_FILE, ElectronicFinancialStatementApiFileNames.FinishRequestXmlFileName, xmlContentInfo, true);
        }

        public override Status SaveUpoXmlFile(string xmlContent)
        {
            // The raw UPO string is wrapped as StatementObjectAsXml, so it goes through the same
            // content-based SaveFile call as the other XML files.
            return SaveFile(FileKind.UPO_XML_FILE, ElectronicFinancialStatementApiFileNames.UpoXmlFileName, new FinancialStatementXmlContentInfo { StatementObjectAsXml = xmlContent }, true);
        }
    }
}

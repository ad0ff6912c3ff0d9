/*
 * Keeps the files manager shape for a flow that supports none of the API file saves. The
 * constructor only installs its own relations manager and adds no additional-file formats. Each
 * Save override returns a failed Status with one shared message and writes no file. Callers must
 * check the returned Status instead of expecting a file to exist.
 */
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
    [XmlInclude(typeof(FilesManager))]
    public class KrsFilesManager : FilesManager
    {
        /// <summary>
        /// Shared by all six Save overrides, so editing it changes every refusal message at once.
        /// </summary>
        private const string OperationNotAvailableErrorMessage = "Operacja nie jest dostępna.";

        public KrsFilesManager()
        {
            FilesRelationsManager = new KrsFileRelationsManager();
        }

        /// <summary>
        /// A fixed subfolder name set in the getter, so it is excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public override string SubdirectoryFolderPath
        {
            get { return "Fundacja_Rozwoju_Fizyki_Polskiej.Proj2"; }
        }

        public override Status SaveNewFinancialStatementFileMetricAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            // Returns the failure at once; the content argument is never read.
            return new Status(false, OperationNotAvailableErrorMessage);
        }

        public override Status SaveZipFileWithStatementAndMetric(string zipFilePath)
        {
            return new Status(false, OperationNotAvailableErrorMessage);
        }

        public override Status SaveEcryptedZipFileWithStatementAndMetric(string zipFilePath)
        {
            return new Status(false, OperationNotAvailableErrorMessage);
        }

        public override Status SaveInitRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return new Status(false, OperationNotAvailableErrorMessage);
        }

        public override Status SaveFinishRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return new Status(false, OperationNotAvailableErrorMessage);
        }

        public override Status SaveUpoXmlFile(string xmlContent)
        {
            return new Status(false, OperationNotAvailableErrorMessage);
        }


    }
}

/*
 * Defines which file kinds relate to a financial statement XML file and to an init request XML
 * file. The constructor registers both lists once, so IsDefined is true and GetRelatedFiles
 * returns entries only for those two main kinds.
 */
using System.Collections.Generic;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;

namespace DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations
{
    public class KasFileRelationsManager : FileRelationsManager
    {
        public KasFileRelationsManager()
        {
            RegisterFilesRelations();
        }

        protected override void RegisterFilesRelations()
        {
            RegisterRelation(FileKind.FINANCIAL_STATEMENT_XML_FILE, new List<FileKind>
            {
                FileKind.FILE_METRIC_XML_FILE,
                FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC,
                FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC,
                FileKind.INIT_REQUEST_XML_FILE,
                FileKind.FINISH_REQUEST_XML_FILE,
                FileKind.UPO_XML_FILE
            });

            // The same list as above minus the init request itself, and the statement XML file is
            // not listed as related to it.
            RegisterRelation(FileKind.INIT_REQUEST_XML_FILE, new List<FileKind>
            {
                FileKind.FILE_METRIC_XML_FILE,
                FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC,
                FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC,
                FileKind.FINISH_REQUEST_XML_FILE,
                FileKind.UPO_XML_FILE
            });
        }
    }
}

/*
 * Pairs one main file kind with the list of file kinds tied to it. It is a plain data holder, read
 * and written through its two properties.
 */
using System.Collections.Generic;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;

namespace DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations
{
    public class FileRelationInfo
    {
        // pojedynczy plik z którym sa powiazane inne
        private FileKind mainFile;
        public FileKind MainFile
        {
            get { return mainFile; }
            set { mainFile = value; }
        }
        // pliki skojarzone z glownym
        private List<FileKind> relatedFiles;
        public List<FileKind> RelatedFiles
        {
            get { return relatedFiles; }
            set { relatedFiles = value; }
        }

        /// <summary>
        /// Starts with an empty related list so callers can Add at once; the setter can still
        /// replace the whole list later.
        /// </summary>
        public FileRelationInfo()
        {
            RelatedFiles = new List<FileKind>();
        }
    }
}

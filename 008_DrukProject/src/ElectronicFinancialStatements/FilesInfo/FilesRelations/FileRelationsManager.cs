using System.Collections.Generic;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;

namespace DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations
{
    /// <summary>
    /// Holds, per main file kind, the set of related file kinds. Subclasses fill it in
    /// RegisterFilesRelations; the base constructor does not call it.
    /// </summary>
    public abstract class FileRelationsManager
    {
        protected List<FileRelationInfo> FilesRelations { get; set; }

        public bool HasRelations => FilesRelations.Any();

        protected FileRelationsManager()
        {
            FilesRelations = new List<FileRelationInfo>();
        }

        protected abstract void RegisterFilesRelations();

        /// <summary>
        /// Method to check if the relation exists
        /// </summary>
        /// <param name="fileKind"></param>
        /// <returns></returns>
        public bool IsDefined(FileKind fileKind) => FilesRelations.Any(x => x.MainFile == fileKind);

        /// <summary>
        /// Register file relation for a single related file
        /// </summary>
        /// <param name="mainFileKind">Main file kind</param>
        /// <param name="relatedFileKind">Related file kind</param>
        protected void RegisterRelation(FileKind mainFileKind, FileKind relatedFileKind)
        {
            // At most one entry exists per main file kind, because a new one is only added when
            // this lookup finds none.
            FileRelationInfo fileRelationInfo = FilesRelations.FirstOrDefault(x => x.MainFile == mainFileKind);

            if (fileRelationInfo == null)
            {
                fileRelationInfo = new FileRelationInfo {MainFile = mainFileKind};
                FilesRelations.Add(fileRelationInfo);
            }

            // Registering the same pair twice leaves the list unchanged, so RelatedFiles has no
            // duplicates.
            if (fileRelationInfo.RelatedFiles.Any(x => x == relatedFileKind))
            {
                return;
            }

            fileRelationInfo.RelatedFiles.Add(relatedFileKind);
        }

        /// <summary>
        /// Register file relation using IEnumerable parameter for related files
        /// </summary>
        /// <param name="mainFileKind">Main file kind</param>
        /// <param name="relatedFilesKind">IEnumarable of file kinds</param>
        protected void RegisterRelation(FileKind mainFileKind, IEnumerable<FileKind> relatedFilesKind)
        {
            // A null or empty list registers nothing, so no entry is created and IsDefined stays
            // false for that main kind.
            if (relatedFilesKind == null || !relatedFilesKind.Any())
            {
                return;
            }

            foreach (FileKind fileKind in relatedFilesKind)
            {
                RegisterRelation(mainFileKind, fileKind);
            }
        }

        /// <summary>
        /// Get file relation. Returns enumerable of realted file kinds.
        /// </summary>
        /// <param name="mainFileKind">Main file kind</param>
        /// <returns>Enumerable of related file kinds</returns>
        public IEnumerable<FileKind> GetRelatedFiles(FileKind mainFileKind)
        {
            // Gives an empty sequence for an unregistered main kind. Distinct adds no filtering
            // given the duplicate check at registration.
            return FilesRelations.Where(x => x.MainFile == mainFileKind)
                .SelectMany(x => x.RelatedFiles).Distinct();
        }
    }
}

using BazaKontrahentowProject.Enums;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Dodatkowe warunki listy dokumentów: nazwa deklaracji, rodzaj, status, nazwa i identyfikator podmiotu.
    /// </summary>
    public class AdditionalDocumentFilter
    {
        public string DocumentNameFilter { get; }
        public DeclarationType DeclarationTypeFilter { get; }
        public DocumentStatus DocumentStatusFilter { get; }
        public string SubjectNameFilter { get; }
        public string SubjectIdentityFilter { get; }

        /// <summary>
        /// Every filter is set only here, so changing one means building a new object.
        /// </summary>
        public AdditionalDocumentFilter(string documentNameFilter, DeclarationType declarationTypeFilter, DocumentStatus documentStatusFilter, string subjectNameFilter, string subjectIdentityFilter)
        {
            DocumentNameFilter = documentNameFilter;
            DeclarationTypeFilter = declarationTypeFilter;
            DocumentStatusFilter = documentStatusFilter;
            SubjectNameFilter = subjectNameFilter;
            SubjectIdentityFilter = subjectIdentityFilter;
        }
    }
}

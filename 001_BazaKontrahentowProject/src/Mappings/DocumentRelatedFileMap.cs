/*
 * Maps DocumentRelatedFile, a file name attached to a document, to its table with Fluent
 * NHibernate. A flag marks whether the file should go to the declarations service. As with the
 * other maps here, the default constructor includes the Id, and forImport skips it.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Validation.Constraints.Parameters;

using FluentNHibernate.Mapping;

namespace BazaKontrahentowProject.Mappings
{
    public class DocumentRelatedFileMap:ClassMap<DocumentRelatedFile>
    {
        #region DocumentRelatedFileMap
        public DocumentRelatedFileMap()
            : this(false) { }

        public DocumentRelatedFileMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.RowGuid).Nullable();
            // The column length comes from DocumentRelatedFileConstraints. The validation limit
            // and the schema width therefore share one value.
            Map( x => x.FileName ).Not.Nullable().Length(DocumentRelatedFileConstraints.FileNameMaxLength).Default( string.Empty );
            Map( x => x.ShouldSendToDeclarationsService ).Not.Nullable().Index( "ix_ShouldSendToDeclarationsService" );

            // This many-to-one holds the foreign key for the inverse RelatedFiles collection in
            // DokumentMap.
            References( x => x.Document ).Not.LazyLoad().Not.Nullable().Index( "ix_DocumentRelatedFile_Document" );


        }
        #endregion
    }
}

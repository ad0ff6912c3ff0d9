using System.Linq;
namespace BazaKontrahentowProject.Mappings
{
    /// <summary>
    /// Registers the entity mappings with a Fluent NHibernate configuration, either the full set or
    /// the reduced import set.
    /// </summary>
    public static class MappingHelper
    {
        /// <summary>
        /// Class tables take the entity name unquoted, the way the many-to-many maps name the link tables, so that a
        /// link table mapped both as a collection and as an entity is one table.
        /// </summary>
        private static readonly FluentNHibernate.Conventions.IConvention UnquotedTableConvention =
            FluentNHibernate.Conventions.Helpers.Table.Is(x => x.EntityType.Name);

        /// <summary>
        /// A link table that is both an entity and a many-to-many collection gets the collection's key as its primary
        /// key when the collection is bound; the entity's identifier is put back as the key, so the identifier stays
        /// the generated column and the collection rows get it too.
        /// </summary>
        public static void KeepEntityPrimaryKeys(NHibernate.Cfg.Configuration config)
        {
            // Collections are bound in the second pass, which this runs now.
            config.BuildMappings();
            foreach (var persistentClass in config.ClassMappings)
            {
                var table = persistentClass.Table;
                var idColumns = persistentClass.Key.ColumnIterator.OfType<NHibernate.Mapping.Column>().ToList();
                if (table.PrimaryKey == null || table.PrimaryKey.Columns.SequenceEqual(idColumns))
                    continue;
                var primaryKey = new NHibernate.Mapping.PrimaryKey { Table = table, Name = table.PrimaryKey.Name };
                primaryKey.AddColumns(idColumns);
                table.PrimaryKey = primaryKey;
            }
        }

        /// <summary>
        /// Full set used for normal work; each map is built with its parameterless constructor,
        /// which means forImport is false.
        /// </summary>
        public static void GetMappings(FluentNHibernate.Cfg.MappingConfiguration mappingCfg)
        {
            mappingCfg.FluentMappings
                .Add<DokumentMap>()
                .Add<DictionaryValueMap>()
                .Add<KontaktHistoriaMap>()
                .Add<KontaktMap>()
                .Add<KontrahentMap>()
                .Add<KontrahentRelacjaMap>()
                .Add<SettingsMap>()
                .Add<SlownikMap>()
                .Add<UsersMap>()
                .Add<FakturaToZestawienieJPKFAMap>()
                .Add<FakturaMap>()
                .Add<FakturaWierszMap>()
                .Add<PKPiRToJPK_PKPiRMap>()
                .Add<PKPiRWierszToJPK_PKPiRMap>()
                .Add<ZestawienieJPKFAMap>()
                .Add<JPK_PKPIRMap>()
                .Add<PKPiRMap>()
                .Add<PKPiRWierszMap>()
                .Add<PKPiRSpisZNaturyMap>()
                .Add<EWPToJPK_EWPMap>()
                .Add<EWPWierszToJPK_EWPMap>()
                .Add<EWPMap>()
                .Add<EWPWierszMap>()
                .Add<JPK_EWPMap>()
                .Add<KontrahentStatusVatMap>()
                .Add<KontrahentStatusKontaMap>()
                .Add<DocumentRelatedFileMap>()
                .Add<ZamowienieMap>()
                .Add<ZamowienieWierszMap>()
                .Conventions.Add(UnquotedTableConvention)
                ;
        }

        /// <summary>
        /// Import set: every class here must map the same entities as its counterpart above,
        /// because one configuration cannot hold two maps of one entity. A table missing from this
        /// list cannot be written during import.
        /// </summary>
        public static void GetMappingsForImport(FluentNHibernate.Cfg.MappingConfiguration mappingCfg)
        {
            mappingCfg.FluentMappings
                .Add<Import.DokumentMapImport>()
                .Add<Import.DictionaryValueMapImport>()
                .Add<Import.KontaktHistoriaMapImport>()
                .Add<Import.KontaktMapImport>()
                .Add<Import.KontrahentMapImport>()
                .Add<Import.KontrahentRelacjaMapImport>()
                .Add<Import.SettingsMapImport>()
                .Add<Import.SlownikMapImport>()
                .Add<Import.UsersMapImport>()

                .Add<Import.FakturaToZestawienieJPKFAMapImport>()
                .Add<Import.FakturaMapImport>()
                .Add<Import.FakturaWierszMapImport>()
                .Add<Import.PKPiRToJPK_PKPiRMapImport>()
                .Add<Import.PKPiRWierszToJPK_PKPiRMapImport>()
                .Add<Import.ZestawienieJPKFAMapImport>()
                .Add<Import.JPK_PKPIRMapImport>()
                .Add<Import.PKPiRMapImport>()
                .Add<Import.PKPiRWierszMapImport>()
                .Add<Import.PKPiRSpisZNaturyMapImport>()
                .Add<Import.EWPToJPK_EWPMapImport>()
                .Add<Import.EWPWierszToJPK_EWPMapImport>()
                .Add<Import.EWPMapImport>()
                .Add<Import.EWPWierszMapImport>()
                .Add<Import.JPK_EWPMapImport>()
                .Add<Import.KontrahentStatusVatImport>()
                .Add<Import.KontrahentStatusKontaImport>()
                .Add<Import.DocumentRelatedFileMapImport>()
                .Add<Import.ZamowienieMapImport>()
                .Add<Import.ZamowienieWierszMapImport>()
                .Conventions.Add(UnquotedTableConvention)
                ;
        }
    }
}

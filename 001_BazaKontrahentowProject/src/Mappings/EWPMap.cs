/*
 * Maps the EWP entity with Fluent NHibernate in one of two modes, chosen by the constructor flag.
 * The full mode adds identity, version-based locking and two collections. The import mode maps
 * only the plain columns. Its rows are tied to it through the non-null EWP reference in
 * EWPWierszMap, and its many-to-many set uses the same key columns as EWPToJPK_EWPMap.
 */
using FluentNHibernate.Mapping;
using NHibernate.Validator.Engine;
using System;
using FluentNHibernate.MappingModel.ClassBased;
using BazaKontrahentowProject.Entities;
using NHibernate.Collection.Observable;

namespace BazaKontrahentowProject.Mappings
{
    public class EWPMap : ClassMap<EWP>
    {
        /// <summary>
        /// The parameterless constructor gives the full, non-import mapping.
        /// </summary>
        public EWPMap()
            : this(false) { }

        public EWPMap(bool forImport)
        {
            // When forImport is true, no Id, version, lock or collection is mapped, so the map
            // holds only the columns listed after this block.
            if (!forImport)
            {
                // DynamicUpdate writes only the changed columns, and the version lock uses the
                // Version column as its sole conflict check.
                DynamicUpdate();
                OptimisticLock.Version();

                Id(x => x.Id);

                // Inverse leaves the foreign key to the EWP reference in EWPWiersz, so each row
                // added here also needs its EWP set. Cascade.All saves and deletes the rows
                // together with the EWP.
                HasMany(x => x.EWPWiersze)
                    .Not.LazyLoad()             //EWP/jpk nie są lazy-loadem w przeciwieństwie do PodatekVAT/plik rej vat zakupu/sprzedaży !
                    .Inverse()
                    .CollectionType<ObservableSetType<EWPWiersz>>()
                    .Cascade.All();

                // Because this side is inverse, the JPK_EWP side writes the EWPToJPK_EWP join
                // rows. Adding to this set alone stores no link.
                HasManyToMany(x => x.JPK_EWPLista)
                    .Not.LazyLoad()
                    .Inverse()
                    .CollectionType<ObservableSetType<JPK_EWP>>()
                    .Cascade.SaveUpdate()
                    .Table("EWPToJPK_EWP")
                    .ParentKeyColumn("EWP_id")
                    .ChildKeyColumn("JPK_EWP_id");

                // With UnsavedValue 0, an entity whose Version is 0 counts as new and is inserted
                // rather than updated.
                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
            }

            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataOd);
            Map(x => x.DataDo);
            Map(x => x.LiczbaWierszy);
            Map(x => x.ImieNazwiskoFirma).Length(4001);
            Map(x => x.SumaPrzychodow20).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow17).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow15).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow12_5).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow10).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow8_5).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow5_5).CustomSqlType("BIGINT");
            Map(x => x.SumaPrzychodow3).CustomSqlType("BIGINT");
            Map(x => x.RazemPrzychody).CustomSqlType("BIGINT");
        }
    }
}

/*
 * Maps the EWPWiersz entity, a row belonging to one EWP, with the same two modes as EWPMap. The
 * full mode adds identity, version-based locking and a many-to-many set of JPK_EWP. The import
 * mode maps only the columns and the parent reference. The parent reference is the side that
 * stores the link for the inverse row collection in EWPMap.
 */
using FluentNHibernate.Mapping;
using NHibernate.Validator.Engine;
using System;

using FluentNHibernate.MappingModel.ClassBased;
using BazaKontrahentowProject.Entities;
using System.Linq;
using NHibernate.Collection.Observable;

namespace BazaKontrahentowProject.Mappings
{
    public class EWPWierszMap : ClassMap<EWPWiersz>
    {
        public EWPWierszMap()
            : this(false) { }

        public EWPWierszMap(bool forImport)
        {
            if (!forImport)
            {
                // Only changed columns are updated, and the Version column is the sole concurrency
                // check, so an update with a stale Version fails.
                DynamicUpdate();
                OptimisticLock.Version();
                Id(x => x.Id);

                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");

                // The set is inverse, so links in EWPWierszToJPK_EWP are written from the JPK_EWP
                // side, using the same column pair as EWPWierszToJPK_EWPMap.
                HasManyToMany(x => x.JPK_EWPLista)
                    .Not.LazyLoad()
                    .Inverse()
                    .CollectionType<ObservableSetType<JPK_EWP>>()
                    .Cascade.SaveUpdate()
                    .Table("EWPWierszToJPK_EWP")
                    .ParentKeyColumn("EWPWiersz_id")
                    .ChildKeyColumn("JPK_EWP_id");
            }

            Map(x => x.RowGuid).Nullable();
            // The parent reference is mapped in both modes and is not nullable, so a row cannot be
            // saved without its EWP.
            References(x => x.EWP).Not.LazyLoad().Not.Nullable();
            Map(x => x.LP);
            Map(x => x.DataWpisu);
            Map(x => x.DataUzyskaniaPrzychodu);
            Map(x => x.NrDowoduKsiegowego);
            Map(x => x.KwotaPrzychodu20).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu17).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu15).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu12_5).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu10).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu8_5).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu5_5).CustomSqlType("BIGINT");
            Map(x => x.KwotaPrzychodu3).CustomSqlType("BIGINT");
            Map(x => x.OgolemPrzychody).CustomSqlType("BIGINT");
            Map(x => x.Uwagi).Length(4001);
            Map(x => x.UwagiTekst).Length(4001);
        }
    }
}

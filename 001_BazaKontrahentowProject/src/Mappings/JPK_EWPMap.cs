/*
 * Maps the JPK_EWP report header with the same full and import modes as the other maps. In full
 * mode it also links the report to EWP records and EWP lines through two join tables.
 */
using BazaKontrahentowProject.Entities;
using FluentNHibernate.Mapping;
using NHibernate.Collection.Observable;
using System;

namespace BazaKontrahentowProject.Mappings
{
    public class JPK_EWPMap : ClassMap<JPK_EWP>
    {
        public JPK_EWPMap()
            : this(false)
        { }

        public JPK_EWPMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();

                Id(x => x.Id);

                // Neither collection is inverse, so JPK_EWP writes and removes the join rows
                // itself. There is no cascade, so any EWP or EWPWiersz added must already be
                // saved, or flushing fails on the transient entity.
                HasManyToMany(x => x.EWPLista)
                    .Not.LazyLoad()
                    .Table("EWPToJPK_EWP")
                    .ParentKeyColumn("JPK_EWP_id")
                    .ChildKeyColumn("EWP_id")
                    .CollectionType<ObservableSetType<EWP>>();
                HasManyToMany(x => x.EWPWierszLista)
                    .Not.LazyLoad()
                    .Table("EWPWierszToJPK_EWP")
                    .ParentKeyColumn("JPK_EWP_id")
                    .ChildKeyColumn("EWPWiersz_id")
                    .CollectionType<ObservableSetType<EWPWiersz>>();

                // A report with Version 0 is saved as new. Later updates bump the version and are
                // checked against it.
                Version(x => x.Version)
                    .Default("0")
                    .CustomSqlType("INT")
                    .UnsavedValue("0");
            }

            Map(x => x.RowGuid).Nullable();
            Map(x => x.KodFormularza);
            Map(x => x.WariantFormularza);
            Map(x => x.CelZlozenia);
            Map(x => x.DataWytworzeniaJPK);
            Map(x => x.DataOd);
            Map(x => x.DataDo);
            Map(x => x.DomyslnyKodWaluty);
            Map(x => x.KodUrzedu);
            Map(x => x.NIP);
            Map(x => x.PelnaNazwa).Length(4001);
            Map(x => x.Regon);
            Map(x => x.KodKraju);
            Map(x => x.Wojewodztwo);
            Map(x => x.Powiat);
            Map(x => x.Gmina);
            Map(x => x.Ulica);
            Map(x => x.NrDomu);
            Map(x => x.NrLokalu);
            Map(x => x.Miejscowosc);
            Map(x => x.KodPocztowy);
            Map(x => x.Poczta);
            Map(x => x.Wyslane);
            Map(x => x.LiczbaWierszy);
            // This column is created as BIGINT when the schema is generated.
            Map(x => x.SumaPrzychodow)
                .CustomSqlType("BIGINT");
        }
    }
}

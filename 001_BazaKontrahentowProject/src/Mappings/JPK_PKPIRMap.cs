/*
 * Maps JPK_PKPiR for NHibernate. The parameterless constructor builds the full mapping. Passing
 * true maps only the plain columns, without the identifier, version, locking or the three
 * collections. Inventory rows hang off their own back reference, and ledgers and ledger rows are
 * linked through tables written from this side.
 */
using System;
using System.Linq;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class JPK_PKPIRMap : ClassMap<JPK_PKPiR>
    {
        public JPK_PKPIRMap()
            : this(false)
        {

        }

        public JPK_PKPIRMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();

                // Updates carry only the changed columns and are checked against Version, so
                // saving a row that another session changed since loading fails rather than
                // overwriting it.
                OptimisticLock.Version();

                Id(x => x.Id);
                // Inverse: each PKPiRSpisZNatury writes the key through its JPKPKPiR reference, so
                // a row added here must also point back. Cascade.All saves and deletes the rows
                // with their parent.
                HasMany(x => x.PKPiRSpisyZNatury).Inverse().Not.LazyLoad().CollectionType<NHibernate.Collection.Observable.ObservableSetType<PKPiRSpisZNatury>>().Cascade.All();
                // Not inverse, while the PKPiRMap side is, so link rows in PKPiRToJPK_PKPiR are
                // written only when ledgers are added to this set.
                HasManyToMany(x => x.PKPiRLista).Not.LazyLoad().CollectionType<NHibernate.Collection.Observable.ObservableSetType<PKPiR>>().Table("PKPiRToJPK_PKPiR").ParentKeyColumn("JPK_PKPiR_id").ChildKeyColumn("PKPiR_id");
                HasManyToMany(x => x.PKPiRWierszLista).Not.LazyLoad().CollectionType<NHibernate.Collection.Observable.ObservableSetType<PKPiRWiersz>>().Table("PKPiRWierszToJPK_PKPIR").ParentKeyColumn("JPK_PKPiR_id").ChildKeyColumn("PKPiRWiersz_id");

                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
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
            Map(x => x.SumaPrzychodow).CustomSqlType("BIGINT");
            Map(x => x.WartoscSpisuZNatNaPoczatekRokuPod).CustomSqlType("BIGINT");
            Map(x => x.WartoscSpisuZNatNaKoniecRokuPod).CustomSqlType("BIGINT");
            Map(x => x.KosztyUzyskaniaPrzychodu).CustomSqlType("BIGINT");
            Map(x => x.Dochod).CustomSqlType("BIGINT");
        }
    }
}

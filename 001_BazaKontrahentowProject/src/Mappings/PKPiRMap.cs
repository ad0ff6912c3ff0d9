using System;
using System.Linq;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    /// <summary>
    /// Maps a revenue-and-expense ledger; with forImport it keeps only the plain columns.
    /// </summary>
    public class PKPiRMap : ClassMap<PKPiR>
    {
        public PKPiRMap()
            : this(false)
        {

        }

        public PKPiRMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();

                OptimisticLock.Version();

                Id(x => x.Id);
                // Ledger rows own their foreign key; Cascade.All saves and deletes them with the
                // ledger.
                HasMany(x => x.PKPiRWiersze).Inverse().Not.LazyLoad().CollectionType<NHibernate.Collection.Observable.ObservableSetType<PKPiRWiersz>>().Cascade.All();
                // Inverse here, so link rows are written only from the JPK_PKPiR side; adding a
                // file only to this collection stores no link. Cascade.SaveUpdate saves linked
                // export files with the ledger but does not delete them when a ledger is deleted.
                HasManyToMany(x => x.JPK_PKPiRLista).Inverse().Not.LazyLoad().CollectionType<NHibernate.Collection.Observable.ObservableSetType<JPK_PKPiR>>().Cascade.SaveUpdate().Table("PKPiRToJPK_PKPiR").ParentKeyColumn("PKPiR_id").ChildKeyColumn("JPK_PKPiR_id");

                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
            }

            Map(x => x.DataOd);
            Map(x => x.DataDo);
            Map(x => x.LiczbaWierszy);
            Map(x => x.SumaPrzychodow).CustomSqlType("BIGINT");
            Map(x => x.SumaWydatkow).CustomSqlType("BIGINT");
            Map(x => x.ImieNazwiskoFirma).Length(4001);
            Map(x => x.WartoscSprzedanychTowarowIUslug).CustomSqlType("BIGINT");
            Map(x => x.PozostalePrzychody).CustomSqlType("BIGINT");
            Map(x => x.ZakupWgCenZakupu).CustomSqlType("BIGINT");
            Map(x => x.KosztyUboczneZakupu).CustomSqlType("BIGINT");
            Map(x => x.WynagrodzeniaWGotowceINaturze).CustomSqlType("BIGINT");
            Map(x => x.PozostaleWydatki).CustomSqlType("BIGINT");
            Map(x => x.WydatkiPoleWolne).CustomSqlType("BIGINT");
            // All amounts use BIGINT, so values above the 32-bit range still fit.
            Map(x => x.KosztyBadRoz).CustomSqlType("BIGINT");
            Map(x => x.RowGuid).Nullable();
        }
    }
}

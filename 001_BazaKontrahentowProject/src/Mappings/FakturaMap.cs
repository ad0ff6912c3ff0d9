/*
 * Maps the Faktura entity for NHibernate through Fluent NHibernate, in one of two modes chosen by
 * the constructor flag. The full mode, used by the parameterless constructor, adds the identifier,
 * version-based optimistic locking, partial updates and both collections. The import mode keeps
 * only the plain columns and the one-to-one link to Zamowienie. Invoice lines are written through
 * FakturaWierszMap's reference back to the invoice, and links to ZestawienieJPKFA through the
 * other side of the many-to-many.
 */
using BazaKontrahentowProject.Entities;
using FluentNHibernate.Mapping;
using NHibernate.Collection.Observable;
using System;
using System.Linq;

namespace BazaKontrahentowProject.Mappings
{
    public class FakturaMap : ClassMap<Faktura>
    {
        /// <summary>
        /// Defaults to the full mapping by passing false.
        /// </summary>
        public FakturaMap()
            : this(false)
        { }

        public FakturaMap(bool forImport)
        {
            // With forImport true, nothing in this block is mapped, so the map has no Id, no
            // Version and no collections, and updates write every column.
            if (!forImport)
            {
                // DynamicUpdate makes UPDATE statements list only the changed properties.
                // OptimisticLock.Version checks only the Version column, so two concurrent edits
                // to different columns of one invoice still collide on the version.
                DynamicUpdate();
                OptimisticLock.Version();

                Id(x => x.Id);

                // Lines load eagerly with the invoice, and saves, updates and deletes of the
                // invoice cascade to them. Inverse leaves the foreign key to
                // FakturaWiersz.Faktura, so a line added here must also have its Faktura set, or
                // the non-nullable column fails on insert.
                HasMany(x => x.FakturaWiersze)
                    .Not.LazyLoad()
                    .Cascade.All()
                    .CollectionType<ObservableSetType<FakturaWiersz>>()
                    .Inverse();

                // Because of Inverse, adding a statement only to ZestawieniaJPKFA writes no row to
                // FakturaToZestawienieJPKFA, since the ZestawienieJPKFA side owns the join rows.
                // SaveUpdate cascades saves, but deleting an invoice leaves its statements in
                // place.
                HasManyToMany(x => x.ZestawieniaJPKFA)
                    .Not.LazyLoad()
                    .Table("FakturaToZestawienieJPKFA")
                    .ParentKeyColumn("Faktura_id")
                    .ChildKeyColumn("ZestawienieJPKFA_id")
                    .Cascade.SaveUpdate()
                    .CollectionType<ObservableSetType<ZestawienieJPKFA>>()
                    .Inverse();

                // UnsavedValue 0 makes NHibernate treat an invoice whose Version is 0 as new and
                // insert it. Each update increments the version and fails as stale if the row's
                // version changed in between.
                Version(x => x.Version)
                    .Default("0")
                    .CustomSqlType("INT")
                    .UnsavedValue("0");
            }

            // Everything from here on is mapped in both modes.
            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataWystawienia)
                .Index("ix_faktura_data_wystawienia");
            Map(x => x.NrFaktury)
                .Index("ix_faktura_numer");
            Map(x => x.NazwaNabywcy).Length(4001);
            Map(x => x.AdresNabywcy).Length(4001);
            Map(x => x.NazwaSprzedawcy).Length(4001);
            Map(x => x.AdresSprzedawcy).Length(4001);
            Map(x => x.PrefiksPodatnikaVATUE);
            Map(x => x.NrVATUEPodatnika);
            Map(x => x.PrefiksNabywcyVATUE);
            Map(x => x.NrVATUENabywcy);
            Map(x => x.DataOtrzymaniaZaplaty);
            // These amount columns are created as BIGINT when the schema is generated from this
            // map.
            Map(x => x.SumaSprzedazyNetto23)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatku23)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuPrzeliczona23)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyNetto8)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatku8)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuPrzeliczona8)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyNetto5)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatku5)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuPrzeliczona5)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyNettoRez1)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuNettoRez1)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuPrzeliczonaRez1)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyNettoRez2)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaPodatkuNettoRez2)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyNetto0)
                .CustomSqlType("BIGINT");
            Map(x => x.SumaSprzedazyZwolnionej)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaNaleznosciOgolem)
                .CustomSqlType("BIGINT");
            Map(x => x.FaMetodaKasowa);
            Map(x => x.FaSamofakturowanie);
            Map(x => x.FaOdwrotneObciazenie);
            Map(x => x.FaZwolnionaZVAT);
            Map(x => x.FaPodzielonaPlatnosc);
            Map(x => x.FaNoweSrodkiTransportu);
            Map(x => x.PodstPrZwolnienia);
            Map(x => x.PodstPrUEZwolnienia);
            Map(x => x.PodstPrInneZwolnienia);
            Map(x => x.FaKomornik);
            Map(x => x.NazwaKomornika).Length(4001);
            Map(x => x.AdresKomornika).Length(4001);
            Map(x => x.FaPrzedstawicielPodatkowy);
            Map(x => x.NazwaPrzedstawiciela).Length(4001);
            Map(x => x.AdresPrzedstawiciela).Length(4001);
            Map(x => x.NrNipPrzedstawiciela);
            Map(x => x.DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania);
            Map(x => x.PrzebiegPojazdu);
            Map(x => x.LiczbaGodzinRoboczychUzywania);
            Map(x => x.FaTransakcjeTrojstronne);
            Map(x => x.FaMarzaBiuraPodrozy);
            Map(x => x.FaTowaryUzywane);
            Map(x => x.RodzajFaMarza);
            Map(x => x.RodzajFaktury);
            Map(x => x.PrzyczynaKorekty);
            Map(x => x.NrFaKorygowanej);
            Map(x => x.OkresFaKorygowanej);
            Map(x => x.ZalZaplata)
                .CustomSqlType("BIGINT");
            Map(x => x.ZalPodatek)
                .CustomSqlType("BIGINT");
            Map(x => x.Stawka1)
                .CustomSqlType("INT");
            Map(x => x.Stawka2)
                .CustomSqlType("INT");
            Map(x => x.Stawka3)
                .CustomSqlType("INT");
            Map(x => x.Stawka4)
                .CustomSqlType("INT");
            Map(x => x.Stawka5)
                .CustomSqlType("INT");
            Map(x => x.FaWaluta);
            Map(x => x.FaNumeryFakturZaliczkowych).Length(4001);
            Map(x => x.FaWersjaJpkFa);
            Map(x => x.FaKursWaluty);

            // This one-to-one is matched through Zamowienie.Faktura rather than the primary key.
            // Cascade.All carries saves and deletes of the invoice over to its order.
            HasOne(x => x.Zamowienie)
                .PropertyRef(x => x.Faktura)
                .Cascade.All();
        }
    }
}

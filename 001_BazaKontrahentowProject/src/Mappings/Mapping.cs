/*
 * FluentNHibernate class maps that define how each entity's properties become columns, keys and
 * links. Every map has a parameterless constructor that passes false to the bool overload. Passing
 * true for forImport skips the Id, Version, locking, dynamic-update and collection mappings, so
 * only plain columns and references stay. Most amount fields are stored as BIGINT columns. Maps
 * with a Version column check it on each update to catch concurrent edits.
 */
using System;
using System.Linq;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class PKPiRWierszMap : ClassMap<PKPiRWiersz>
    {
        public PKPiRWierszMap()
            : this(false)
        {
        }

        /// <summary>
        /// With forImport true, the resulting map has no Id, no Version and no link to JPK_PKPiR,
        /// so it describes only the row's data columns.
        /// </summary>
        public PKPiRWierszMap(bool forImport)
        {
            if (!forImport)
            {
                // DynamicUpdate makes each UPDATE list only the changed columns, and
                // OptimisticLock.Version makes the Version column the only concurrency check.
                DynamicUpdate();
                OptimisticLock.Version();


Id(x => x.Id);
                // UnsavedValue "0" means an entity whose Version is 0 is treated as new and
                // inserted. Example: a row is loaded at Version 3 and another session commits
                // Version 4; this session's UPDATE ... WHERE Version = 3 then matches no row and
                // NHibernate reports stale state.
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");






                // This side is Inverse, so the link table rows are written from the JPK_PKPiR
                // side. Adding to this set alone stores no link. Cascade.SaveUpdate still saves
                // the linked JPK_PKPiR entities with this row but never deletes them.
                HasManyToMany(x => x.JPK_PKPiRLista)
                    .Table("PKPiRWierszToJPK_PKPIR")
                    .ParentKeyColumn("PKPiRWiersz_id")
                    .ChildKeyColumn("JPK_PKPiR_id")
                    .CollectionType<NHibernate.Collection.Observable.ObservableSetType<JPK_PKPiR>>()
                    .Cascade.SaveUpdate()
                    .Inverse()
                    .Not
                    .LazyLoad();
            }


            Map(x => x.RowGuid).Nullable();
            // Loaded eagerly and required, so each row needs its PKPiR set before flush.
            References(x => x.PKPiR).Not.LazyLoad().Not.Nullable();
            Map(x => x.LP);
            Map(x => x.DataZdarzeniaGosp);
            Map(x => x.NrDowoduKsiegowego);
            // A length of 4001 is over the 4000-character limit of a sized nvarchar, so schema
            // generation for SQL Server uses an unbounded string type.
            Map(x => x.KontrahentImieINazwiskoFirma).Length(4001);
            Map(x => x.KontrahentAdres).Length(4001);
            Map(x => x.OpisZdarzeniaGospodarczego).Length(4001);
            // These amount columns are 64-bit integers in the schema, whatever CLR type the
            // property has.
            Map(x => x.PrzychodSprzedaneTowaryUslugi).CustomSqlType("BIGINT");
            Map(x => x.PrzychodPozostale).CustomSqlType("BIGINT");
            Map(x => x.PrzychodRazem).CustomSqlType("BIGINT");
            Map(x => x.ZakupTowarow).CustomSqlType("BIGINT");
            Map(x => x.KosztyUboczneZakupu).CustomSqlType("BIGINT");
            Map(x => x.WydatkiGotowkaINatura).CustomSqlType("BIGINT");
            Map(x => x.WydatkiPozostale).CustomSqlType("BIGINT");
            Map(x => x.WydatkiRazem).CustomSqlType("BIGINT");
            Map(x => x.WydatkiPoleWolne).CustomSqlType("BIGINT");
            Map(x => x.KosztyBadRozwOpis).Length(4001);
            Map(x => x.KosztyBadRozwWartosc).CustomSqlType("BIGINT");
            Map(x => x.Uwagi).Length(4001);



        }
    }

    /// <summary>
    /// By default the table name is the class name, which matches the many-to-many link table named
    /// above. The link rows become entities with their own Id, and the two key columns are plain
    /// values rather than references.
    /// </summary>
    public class PKPiRWierszToJPK_PKPiRMap : ClassMap<PKPiRWierszToJPK_PKPIR>
    {
        public PKPiRWierszToJPK_PKPiRMap()
            : this(false)
        {
        }

        public PKPiRWierszToJPK_PKPiRMap(bool forImport)
        {
            if (!forImport)
            {


                Id(x => x.Id);



            }

            Map(x => x.JPK_PKPiR_id);
            Map(x => x.PKPiRWiersz_id);



        }
    }

    public class SettingsMap : ClassMap<Settings>
    {
        public SettingsMap()
            : this(false)
        {
        }

        public SettingsMap(bool forImport)
        {
            if (!forImport)
            {


                Id(x => x.Id);



            }

            Map(x => x.RowGuid).Nullable();
            // These defaults are written as literal SQL default values when the schema is
            // generated.
            Map(x => x.ConvertedToNewDictionaryValuesV1).Default("0");
            Map(x => x.ConvertedToNewDictionaryValuesV1Status).Default("0");
            Map(x => x.DatabaseVersion).Default("1");



        }
    }

    public class SlownikMap : ClassMap<Slownik>
    {
        public SlownikMap()
            : this(false)
        {
        }

        public SlownikMap(bool forImport)
        {
            if (!forImport)
            {


                Id(x => x.Id);
                // Inverse means the Values children write their own foreign key. Cascade.All saves
                // and deletes them with the dictionary. KeyNullable allows that key column to be
                // null.
                HasMany(x => x.Values)
                    .KeyNullable()
                    .Inverse()
                    .Not
                    .LazyLoad()
                    .Cascade.All();



            }

            Map(x => x.RowGuid).Nullable();
            Map(x => x.IdSerwis);
            Map(x => x.Name);
            Map(x => x.Type);
            Map(x => x.HeaderName);
            Map(x => x.Version);



        }
    }

    public class UsersMap : ClassMap<User>
    {
        public UsersMap()
            : this(false)
        {
        }

        public UsersMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();


Id(x => x.Id);
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");



            }


            Map(x => x.RowGuid).Nullable();
            Map(x => x.UserName);
            // Password, email and account type are mapped with their salt and IV as plain columns,
            // and the mapping itself converts none of them.
            Map(x => x.Password);
            Map(x => x.PasswordSalt);
            Map(x => x.Email);
            Map(x => x.EmailSalt);
            Map(x => x.EmailIV);
            Map(x => x.AccountType);
            Map(x => x.AccountTypeSalt);
            Map(x => x.AccountTypeIV);



        }
    }

    public class ZamowienieMap : ClassMap<Zamowienie>
    {
        public ZamowienieMap()
            : this(false)
        {
        }

        public ZamowienieMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();


Id(x => x.Id);
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");






                // Inverse means each line writes Zamowienie_id through its Zamowienie reference,
                // so a line added to the set must also have that reference set. Cascade.All saves
                // new lines and deletes them with the order.
                HasMany(x => x.ZamowienieWiersze)
                    .CollectionType<NHibernate.Collection.Observable.ObservableSetType<ZamowienieWiersz>>()
                    .Cascade.All()
                    .Inverse()
                    .Not
                    .LazyLoad();
            }


            Map(x => x.RowGuid).Nullable();
            // Unique on Faktura_id lets at most one Zamowienie point at a given Faktura. The
            // column is not marked Not.Nullable, so an order may have no invoice.
            References(x => x.Faktura, "Faktura_id").Unique();
            Map(x => x.ZamNrFaktury);
            Map(x => x.ZamWartosc);
        }
    }

    public class ZamowienieWierszMap : ClassMap<ZamowienieWiersz>
    {
        public ZamowienieWierszMap()
            : this(false)
        {
        }

        public ZamowienieWierszMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();


Id(x => x.Id);
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");



            }


            Map(x => x.RowGuid).Nullable();
            References(x => x.Zamowienie).Not.LazyLoad().Not.Nullable();
            Map(x => x.ZamNazwaTowaruUslugi).Length(4001);
            Map(x => x.ZamMiaraTowarow);
            Map(x => x.ZamIloscTowarow).CustomSqlType("BIGINT");
            Map(x => x.ZamCenaJednostkowaNetto).CustomSqlType("BIGINT");
            Map(x => x.ZamWartoscSprzedazyNetto).CustomSqlType("BIGINT");
            Map(x => x.ZamKwotaPodatku).CustomSqlType("BIGINT");
            Map(x => x.ZamStawkaPodatku);



        }
    }

    public class ZestawienieJPKFAMap : ClassMap<ZestawienieJPKFA>
    {
        public ZestawienieJPKFAMap()
            : this(false)
        {
        }

        public ZestawienieJPKFAMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();


Id(x => x.Id);
                // This side is not inverse and has no cascade. Link rows in
                // FakturaToZestawienieJPKFA are written from the summary, and the Faktura entities
                // it points to must already be saved.
                HasManyToMany(x => x.Faktury)
                    .Table("FakturaToZestawienieJPKFA")
                    .ParentKeyColumn("ZestawienieJPKFA_id")
                    .ChildKeyColumn("Faktura_id")
                    .CollectionType<NHibernate.Collection.Observable.ObservableSetType<Faktura>>()
                    .Not
                    .LazyLoad();





                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");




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
            // Counts and totals of the summary are stored as columns, and the mapping does not
            // compute them from Faktury.
            Map(x => x.LiczbaFaktur);
            Map(x => x.WartoscFaktur).CustomSqlType("BIGINT");
            Map(x => x.LiczbaWierszyFaktur);
            Map(x => x.WartoscWierszyFaktur).CustomSqlType("BIGINT");
            Map(x => x.LiczbaZamowien);
            Map(x => x.WartoscZamowien).CustomSqlType("BIGINT");
            Map(x => x.Stawka1).CustomSqlType("BIGINT");
            Map(x => x.Stawka2).CustomSqlType("BIGINT");
            Map(x => x.Stawka3).CustomSqlType("BIGINT");
            Map(x => x.Stawka4).CustomSqlType("BIGINT");
            Map(x => x.Stawka5).CustomSqlType("BIGINT");
            Map(x => x.Wyslane);
            Map(x => x.WersjaJpkFa);



        }
    }

    public class KontaktHistoriaMap : ClassMap<KontaktHistoria>
    {
        public KontaktHistoriaMap()
            : this(false)
        {
        }

        /// <summary>
        /// Unlike the versioned maps, this one has no Version or DynamicUpdate, so updates write
        /// every column with no concurrency check.
        /// </summary>
        public KontaktHistoriaMap(bool forImport)
        {
            if (!forImport)
            {


                Id(x => x.Id);
                // The named index speeds up loading a contact's history by Kontakt. The reference
                // is required and fetched eagerly.
                References(x => x.Kontakt).Not.LazyLoad().Not.Nullable().Index("idx_KontaktHistoria_Kontakt");



            }

            Map(x => x.Data);
            // CustomType<int> stores the value as an integer column. It gets its own index so
            // queries can filter by contact kind.
            Map(x => x.RodzajKontaktu).CustomType<int>().Index("idx_KontaktHistoria_RodzajKontaktu");
            // Not null; the empty default writes no DEFAULT clause to the schema, so Tresc must be
            // set to at least an empty string before save.
            Map(x => x.Tresc).Not.Nullable().Default(string.Empty);



        }




    }
}

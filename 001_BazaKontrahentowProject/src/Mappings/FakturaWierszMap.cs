/*
 * Maps invoice lines with the same two modes as FakturaMap: the full mode adds the Id, optimistic
 * locking by Version and partial updates, while the import mode keeps only the plain columns and
 * the reference to the invoice.
 */
using BazaKontrahentowProject.Entities;
using FluentNHibernate.Mapping;
using System;

namespace BazaKontrahentowProject.Mappings
{
    public class FakturaWierszMap : ClassMap<FakturaWiersz>
    {
        public FakturaWierszMap()
            : this(false)
        { }

        public FakturaWierszMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();
                OptimisticLock.Version();

                Id(x => x.Id);

                Version(x => x.Version)
                    .Default("0")
                    .CustomSqlType("INT")
                    .UnsavedValue("0");
            }

            Map(x => x.RowGuid).Nullable();

            // This reference owns the foreign key that FakturaMap's inverse FakturaWiersze
            // collection relies on. It loads the invoice eagerly and rejects a line that has no
            // invoice.
            References(x => x.Faktura)
                .Not.LazyLoad()
                .Not.Nullable();

            Map(x => x.NrFaktury);
            Map(x => x.NazwaTowaruUslugi);
            Map(x => x.MiaraTowarow);
            Map(x => x.IloscTowarow);
            Map(x => x.CenaJednostkowaNetto)
                .CustomSqlType("BIGINT");
            Map(x => x.CenaJednostkowaBrutto)
                .CustomSqlType("BIGINT");
            Map(x => x.KwotaZnizek)
                .CustomSqlType("BIGINT");
            Map(x => x.WartoscSprzedazyNetto)
                .CustomSqlType("BIGINT");
            Map(x => x.WartoscSprzedazyBrutto)
                .CustomSqlType("BIGINT");
            Map(x => x.StawkaPodatku);
        }
    }
}

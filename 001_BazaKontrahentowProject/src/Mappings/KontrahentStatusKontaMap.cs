/*
 * Maps KontrahentStatusKonta, an account-status record tied to a contractor. Passing true leaves
 * out the identifier, version and locking, and keeps the data columns and the contractor link.
 */
using System;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class KontrahentStatusKontaMap : ClassMap<KontrahentStatusKonta>
    {
        public KontrahentStatusKontaMap()
        : this(false)
        {

        }

        public KontrahentStatusKontaMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();

                OptimisticLock.Version();

                Id(x => x.Id);
                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
            }
            // Stored through the AccountStatusKind enum type, with a generated column default of
            // 0.
            Map(x => x.StatusKontaPodatnikaVat).CustomType<BazaKontrahentowProject.Enums.AccountStatusKind>().Default("0");
            Map(x => x.DataRaportuStatusuKontaPodatnikaVat);
            Map(x => x.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat);
            Map(x => x.IdentyfikatorZapytaniaPrzypisaneKonto).Nullable();
            Map(x => x.DataDodania);
            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataModyfikacji).Nullable();
            // The unique key column allows at most one status row per contractor.
            References(x => x.Kontrahent, "KontrahentId").Unique();
        }
    }
}

/*
 * Maps KontrahentStatusVat, the VAT-status record of a contractor, in the same shape as the
 * account-status map. Passing true drops the identifier, version and optimistic locking, and keeps
 * the data columns and the contractor link.
 */
using System;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class KontrahentStatusVatMap : ClassMap<KontrahentStatusVat>
    {
        public KontrahentStatusVatMap()
        : this(false)
        {

        }

        public KontrahentStatusVatMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();

                OptimisticLock.Version();

                Id(x => x.Id);
                // A version of 0 marks an entity as not yet saved, which matches the column
                // default, so new rows are inserted and each update raises the number.
                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
            }
            Map(x => x.StatusPodatnikaVat).CustomType<int>().Default("0");
            Map(x => x.DataRaportuStatusuPodatnikaVat);
            Map(x => x.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat);
            Map(x => x.IdentyfikatorZapytaniaStatusVat).Nullable();
            Map(x => x.WorkingAddress).Nullable();
            Map(x => x.ResidenceAddress).Nullable();
            Map(x => x.RegistrationDate);
            Map(x => x.RegistrationDenialDate);
            Map(x => x.RegistrationDenialBasis).Nullable();
            Map(x => x.RemovalDate);
            Map(x => x.RemovalBasis);
            Map(x => x.RestorationDate);
            Map(x => x.RestorationBasis);
            Map(x => x.DataDodania);
            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataModyfikacji).Nullable();
            // Unique KontrahentId: at most one VAT-status row per contractor.
            References(x => x.Kontrahent, "KontrahentId").Unique();
        }
    }
}

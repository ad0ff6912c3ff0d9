/*
 * Maps the invoice-to-statement link rows as an entity of their own, with the same column names as
 * the join table used in FakturaMap; the import mode drops the Id.
 */
using BazaKontrahentowProject.Entities;
using FluentNHibernate.Mapping;

namespace BazaKontrahentowProject.Mappings
{
    public class FakturaToZestawienieJPKFAMap : ClassMap<FakturaToZestawienieJPKFA>
    {
        public FakturaToZestawienieJPKFAMap()
            : this(false)
        {
        }

        public FakturaToZestawienieJPKFAMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.Faktura_id);
            Map(x => x.ZestawienieJPKFA_id);
        }
    }
}

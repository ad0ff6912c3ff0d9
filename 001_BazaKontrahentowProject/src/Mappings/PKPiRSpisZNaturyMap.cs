/*
 * Maps PKPiRSpisZNatury, an inventory entry of a JPK_PKPiR file. Passing true drops the
 * identifier, version and locking.
 */
using System;
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class PKPiRSpisZNaturyMap : ClassMap<PKPiRSpisZNatury>
    {
        public PKPiRSpisZNaturyMap()
        : this(false)
        {

        }

        public PKPiRSpisZNaturyMap(bool forImport)
        {
            if (!forImport)
            {
                DynamicUpdate();

                OptimisticLock.Version();

                Id(x => x.Id);
                Version(x => x.Version).Default("0").CustomSqlType("INT").UnsavedValue("0");
            }
            // Holds the key behind the inverse inventory collection of JPK_PKPiR. It must be set
            // before saving, and the parent loads together with the row.
            References(x => x.JPKPKPiR).Not.LazyLoad().Not.Nullable();
            Map(x => x.LP);
            Map(x => x.DataSpisuZNatWCiaguRokuPod);
            Map(x => x.WartoscSpisuZNatWCiaguRokuPod).CustomSqlType("BIGINT");
        }
    }
}

/*
 * Maps the PKPiRToJPK_PKPiR link table as an entity. Its two columns match the many-to-many keys,
 * and MappingHelper.KeepEntityPrimaryKeys restores Id as its primary key.
 */
using FluentNHibernate.Mapping;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class PKPiRToJPK_PKPiRMap : ClassMap<PKPiRToJPK_PKPiR>
    {
        public PKPiRToJPK_PKPiRMap()
            : this(false)
        {

        }

        public PKPiRToJPK_PKPiRMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.JPK_PKPiR_id);
            Map(x => x.PKPiR_id);
        }
    }
}

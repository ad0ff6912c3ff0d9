/*
 * Maps a class holding the EWP_id and JPK_EWP_id column pair used as join keys by EWPMap. Its own
 * Id is mapped only when forImport is false.
 */
using FluentNHibernate.Mapping;
using NHibernate.Validator.Engine;

using FluentNHibernate.MappingModel.ClassBased;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class EWPToJPK_EWPMap : ClassMap<EWPToJPK_EWP>
    {
        public EWPToJPK_EWPMap()
            : this(false) { }

        public EWPToJPK_EWPMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.JPK_EWP_id);
            Map(x => x.EWP_id);
        }
    }
}

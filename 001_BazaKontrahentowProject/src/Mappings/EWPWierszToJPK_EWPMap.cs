/*
 * Maps a class with the EWPWiersz_id and JPK_EWP_id columns that the many-to-many set in
 * EWPWierszMap uses as its join keys. The Id is mapped only when forImport is false.
 */
using FluentNHibernate.Mapping;
using NHibernate.Validator.Engine;

using FluentNHibernate.MappingModel.ClassBased;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Mappings
{
    public class EWPWierszToJPK_EWPMap : ClassMap<EWPWierszToJPK_EWP>
    {
        public EWPWierszToJPK_EWPMap()
            : this(false) { }

        public EWPWierszToJPK_EWPMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.EWPWiersz_id);
            Map(x => x.JPK_EWP_id);
        }
    }
}

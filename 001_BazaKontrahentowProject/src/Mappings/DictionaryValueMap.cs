/*
 * Maps the DictionaryValue entity to its table through Fluent NHibernate. The default constructor
 * gives the full mapping. Passing true for forImport leaves out the Id and the Slownik reference,
 * so only the plain value columns are mapped.
 */
using BazaKontrahentowProject.Entities;
using ClassExtensionProject;
using FluentNHibernate.Mapping;

namespace BazaKontrahentowProject.Mappings
{
    // ReSharper disable ConvertPropertyToExpressionBody

    public class DictionaryValueMap: ClassMap<DictionaryValue>
    {
        #region DictionaryValueMap

        public DictionaryValueMap()
            : this(false) { }

        public DictionaryValueMap(bool forImport)
        {
            // In import mode no identifier is mapped, so the import mapping describes only the
            // value columns.
            if (!forImport) Id(x => x.Id).Index("ix_DictionaryValue_Id");
            Map(x => x.RowGuid).Nullable();
            // The backticks around the column name, which is taken from the Key property's name,
            // make NHibernate quote it with the dialect's quote characters in the generated SQL.
            Map(x => x.Key, "`" + MembersOf<DictionaryValue>.GetName(x => x.Key) + "`").Default(string.Empty).Index("ix_DictionaryValue_Key");
            Map(x => x.Value).Default(string.Empty).Length(4001);
            Map(x => x.UserValue).Default(string.Empty).Nullable().Length(4001);
            // NotFound.Ignore loads a missing Slownik row as null instead of throwing, even though
            // the foreign key column itself is created NOT NULL.
            if (!forImport) References(x => x.Slownik).NotFound.Ignore().Not.LazyLoad().Not.Nullable();
        }
        #endregion
    }
    // ReSharper restore ConvertPropertyToExpressionBody
}

/*
 * Fluent NHibernate convention for one-to-many collections: when a collection's child type is an
 * interface, the collection is mapped to the class named by className and all operations cascade
 * to its elements.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace BazaKontrahentowProject.Conventions
{
    public class ReferenceConvention : IHasManyConvention
    {
        private readonly string className;

        public ReferenceConvention(string className)
        {
            this.className = className;
        }

        public void Apply(IOneToManyCollectionInstance instance)
        {
            var childType = instance.ChildType;

            if (childType.IsInterface)
            {
                // The class name is looked up only in the assembly that declares the interface.
                instance.Relationship.CustomClass(childType.Assembly.GetType(this.className));
                instance.Cascade.All();
            }
        }
    }
}

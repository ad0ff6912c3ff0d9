// Stand-in for the observable collections add-on (not served): keeps both ends of a one-to-many association in step.
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace HappyNomad.BidirectionalAssociations
{
    public class OneToManyAssocSync
    {
        private readonly object oneSide;
        private readonly string manySideProperty;

        /// <param name="oneSide">the owner of the collection</param>
        /// <param name="manySideProperty">the property of each item that points back at the owner</param>
        public OneToManyAssocSync(object oneSide, string manySideProperty)
        {
            this.oneSide = oneSide;
            this.manySideProperty = manySideProperty;
        }

        /// <summary>Collection handler: an added item points at the owner, a removed one no longer does.</summary>
        public void UpdateManySide(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    var property = GetProperty(item, manySideProperty);
                    if (ReferenceEquals(property.GetValue(item, null), oneSide))
                        property.SetValue(item, null, null);
                }
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                {
                    var property = GetProperty(item, manySideProperty);
                    if (!ReferenceEquals(property.GetValue(item, null), oneSide))
                        property.SetValue(item, oneSide, null);
                }
        }

        /// <summary>Called from the item's setter: moves the item from the old owner's collection to the new one's.</summary>
        public static void UpdateOneSide<T>(T manySide, object previousOneSide, object newOneSide, string collectionProperty)
        {
            if (ReferenceEquals(previousOneSide, newOneSide))
                return;
            if (previousOneSide != null)
            {
                var collection = GetProperty(previousOneSide, collectionProperty).GetValue(previousOneSide, null);
                if (collection != null)
                    Invoke(collection, "Remove", manySide);
            }
            if (newOneSide != null)
            {
                var collection = GetProperty(newOneSide, collectionProperty).GetValue(newOneSide, null);
                if (collection != null && !(bool)Invoke(collection, "Contains", manySide))
                    Invoke(collection, "Add", manySide);
            }
        }

        private static PropertyInfo GetProperty(object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private static object Invoke(object collection, string method, object item)
        {
            // A persistent collection not loaded yet reads its items from the database when it is.
            if (collection is NHibernate.Collection.IPersistentCollection persistent && !persistent.WasInitialized)
                return method == "Contains";
            foreach (var type in collection.GetType().GetInterfaces())
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.ICollection<>))
                    return type.GetMethod(method).Invoke(collection, new[] { item });
            return ((IList)collection).GetType().GetMethod(method).Invoke(collection, new[] { item });
        }
    }
}

// Stand-in for the observable collections add-on (not served): NHibernate collection type whose persistent set raises CollectionChanged.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Iesi.Collections.Generic;
using NHibernate.Collection.Generic;
using NHibernate.Engine;
using NHibernate.Persister.Collection;
using NHibernate.UserTypes;

namespace NHibernate.Collection.Observable
{
    /// <summary>NHibernate's persistent set that tells listeners of the changes made through it (not of loading).</summary>
    public class PersistentObservableGenericSet<T> : PersistentGenericSet<T>, ISet<T>, ICollection<T>, INotifyCollectionChanged
    {
        public PersistentObservableGenericSet(ISessionImplementor session) : base(session) { }
        public PersistentObservableGenericSet(ISessionImplementor session, ISet<T> set) : base(session, set) { }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public new bool Add(T item)
        {
            if (!base.Add(item))
                return false;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public new bool Remove(T item)
        {
            if (!base.Remove(item))
                return false;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return true;
        }

        public new void Clear()
        {
            bool any = Count > 0;
            base.Clear();
            if (any)
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public class ObservableSetType<T> : IUserCollectionType
    {
        public IPersistentCollection Instantiate(ISessionImplementor session, ICollectionPersister persister)
        {
            return new PersistentObservableGenericSet<T>(session);
        }

        public IPersistentCollection Wrap(ISessionImplementor session, object collection)
        {
            return new PersistentObservableGenericSet<T>(session, (ISet<T>)collection);
        }

        public IEnumerable GetElements(object collection)
        {
            return (IEnumerable)collection;
        }

        public bool Contains(object collection, object entity)
        {
            return ((ICollection<T>)collection).Contains((T)entity);
        }

        public object IndexOf(object collection, object entity)
        {
            return null;
        }

        public object ReplaceElements(object original, object target, ICollectionPersister persister, object owner, IDictionary copyCache, ISessionImplementor session)
        {
            var result = (ICollection<T>)target;
            result.Clear();
            foreach (var item in ((IEnumerable)original).Cast<T>())
                result.Add(item);
            return result;
        }

        public object Instantiate(int anticipatedSize)
        {
            return new ObservableSet<T>();
        }
    }
}

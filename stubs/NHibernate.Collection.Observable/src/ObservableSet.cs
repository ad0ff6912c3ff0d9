// Stand-in for the observable collections add-on (not served): a set that tells its listeners of each change.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Iesi.Collections.Generic
{
    public class ObservableSet<T> : ISet<T>, IReadOnlyCollection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly HashSet<T> items;

        public ObservableSet()
        {
            items = new HashSet<T>();
        }

        public ObservableSet(IEnumerable<T> collection)
        {
            items = new HashSet<T>(collection);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
        }

        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }

        public bool Add(T item)
        {
            if (!items.Add(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public bool Remove(T item)
        {
            if (!items.Remove(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return true;
        }

        public void Clear()
        {
            var removed = items.ToList();
            items.Clear();
            if (removed.Count > 0)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item) { return items.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void UnionWith(IEnumerable<T> other) { foreach (var item in other.ToList()) Add(item); }
        public void ExceptWith(IEnumerable<T> other) { foreach (var item in other.ToList()) Remove(item); }
        public void IntersectWith(IEnumerable<T> other) { var keep = new HashSet<T>(other); foreach (var item in items.Where(x => !keep.Contains(x)).ToList()) Remove(item); }
        public void SymmetricExceptWith(IEnumerable<T> other) { foreach (var item in other.Distinct().ToList()) { if (!Remove(item)) Add(item); } }
        public bool IsSubsetOf(IEnumerable<T> other) { return items.IsSubsetOf(other); }
        public bool IsSupersetOf(IEnumerable<T> other) { return items.IsSupersetOf(other); }
        public bool IsProperSupersetOf(IEnumerable<T> other) { return items.IsProperSupersetOf(other); }
        public bool IsProperSubsetOf(IEnumerable<T> other) { return items.IsProperSubsetOf(other); }
        public bool Overlaps(IEnumerable<T> other) { return items.Overlaps(other); }
        public bool SetEquals(IEnumerable<T> other) { return items.SetEquals(other); }
    }
}

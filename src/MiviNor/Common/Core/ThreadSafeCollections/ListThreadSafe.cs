using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Common.Core.ThreadSafeCollections
{
    /// <summary>
    /// A list whose every call runs under a lock on the list itself, so callers can lock it too
    /// for compound steps. Enumeration and ForEach walk a copy taken under the lock, so items may
    /// be added or removed while walking.
    /// </summary>
    public class ListThreadSafe<T> : IList<T>
    {
        private readonly List<T> _items;

        public ListThreadSafe()
        {
            _items = new List<T>();
        }

        public ListThreadSafe(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public T this[int index]
        {
            get { lock (this) return _items[index]; }
            set { lock (this) _items[index] = value; }
        }

        public int Count
        {
            get { lock (this) return _items.Count; }
        }

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            lock (this) _items.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            // Materialised first so a lazy source does not run under the lock.
            var toAdd = items.ToList();
            lock (this) _items.AddRange(toAdd);
        }

        public void Insert(int index, T item)
        {
            lock (this) _items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            lock (this) return _items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            lock (this) _items.RemoveAt(index);
        }

        public void Clear()
        {
            lock (this) _items.Clear();
        }

        public bool Contains(T item)
        {
            lock (this) return _items.Contains(item);
        }

        public int IndexOf(T item)
        {
            lock (this) return _items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (this) _items.CopyTo(array, arrayIndex);
        }

        public bool Exists(Predicate<T> match)
        {
            lock (this) return _items.Exists(match);
        }

        public void ForEach(Action<T> action)
        {
            foreach (var item in ToArray())
                action(item);
        }

        public T[] ToArray()
        {
            lock (this) return _items.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

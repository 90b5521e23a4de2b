using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MiviNor.Common.Core.ThreadSafeCollections
{
    /// <summary>
    /// An ObservableCollection whose changes run under a lock on the collection itself, so writers
    /// on several threads do not corrupt it and a caller holding lock(collection) sees no change.
    /// </summary>
    public class ObservableCollectionThreadSafe<T> : ObservableCollection<T>
    {
        public ObservableCollectionThreadSafe()
        {
        }

        public ObservableCollectionThreadSafe(IEnumerable<T> items) : base(items)
        {
        }

        protected override void InsertItem(int index, T item)
        {
            lock (this) base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            lock (this) base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (this) base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (this) base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            lock (this) base.ClearItems();
        }
    }
}

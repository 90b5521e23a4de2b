/*
 * Append-only wrapper around a list of ObjectIdPair values. Because it has Add and implements
 * IEnumerable, it can be filled with collection-initializer syntax. Both enumerators are explicit
 * interface implementations, so iteration always goes through the interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MiviNor.Client.Serializable.Api
{
    public class ObjectIdPairEnumerable : IEnumerable<ObjectIdPair>
    {
        private readonly List<ObjectIdPair> _items = new List<ObjectIdPair>();

        IEnumerator<ObjectIdPair> IEnumerable<ObjectIdPair>.GetEnumerator()
        {
            // Returned as the interface, the list's struct enumerator is boxed.
            return _items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public void Add(ObjectIdPair value)
        {
            _items.Add(value);
        }
    }
}

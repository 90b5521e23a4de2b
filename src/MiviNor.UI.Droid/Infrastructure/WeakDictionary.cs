using System;
using System.Collections.Generic;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Tags objects (recycled views) with values without keeping the objects alive: an entry goes
	/// once its key has been collected. Setting null removes the key's entry.
	/// </summary>
	public class WeakDictionary<TKey> : IDisposable where TKey : class
	{
		private readonly List<KeyValuePair<WeakReference<TKey>, object>> _entries = new List<KeyValuePair<WeakReference<TKey>, object>>();

		public object this[TKey key]
		{
			get
			{
				foreach (var entry in _entries)
				{
					if (entry.Key.TryGetTarget(out var k) && k == key)
						return entry.Value;
				}
				return null;
			}
			set
			{
				// Dead entries are dropped on every write, so the list only holds live keys.
				_entries.RemoveAll(e => !e.Key.TryGetTarget(out var k) || k == key);
				if (value != null)
					_entries.Add(new KeyValuePair<WeakReference<TKey>, object>(new WeakReference<TKey>(key), value));
			}
		}

		public T GetTag<T>(TKey key)
		{
			return this[key] is T value ? value : default(T);
		}

		/// <summary>
		/// The live keys tagged with this value, copied so the caller may retag while iterating.
		/// </summary>
		public IEnumerable<TKey> GetKeys(object value)
		{
			var keys = new List<TKey>();
			foreach (var entry in _entries)
			{
				if (Equals(entry.Value, value) && entry.Key.TryGetTarget(out var k))
					keys.Add(k);
			}
			return keys;
		}

		public void Dispose()
		{
			_entries.Clear();
		}
	}
}

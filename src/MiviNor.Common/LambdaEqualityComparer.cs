/*
 * An equality comparer built from delegates, so sets, dictionaries and LINQ can use custom
 * equality.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Common
{
	public class LambdaEqualityComparer<T> : IEqualityComparer<T>
	{
		public LambdaEqualityComparer(Func<T, string> toString)
			: this((t1, t2) => toString(t1) == toString(t2), t => toString(t).GetHashCode())
		{
		}

		/// <summary>
		/// Every item hashes to 0, so hashed collections put all items in one bucket and compare
		/// against each of them.
		/// </summary>
		public LambdaEqualityComparer(Func<T, T, bool> comparer)
			: this(comparer, t => 0)
		{
		}

		public LambdaEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hash)
		{
			_comparer = comparer;
			_hash = hash;
		}

		private readonly Func<T, T, bool> _comparer;
		private readonly Func<T, int> _hash;

		public bool Equals(T x, T y)
		{
			return _comparer(x, y);
		}

		public int GetHashCode(T obj)
		{
			return _hash(obj);
		}
	}
}

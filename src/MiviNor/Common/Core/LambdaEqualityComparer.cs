/*
 * Adapts delegates to IEqualityComparer so that hashed collections and LINQ can use custom
 * equality. Every constructor chains to the one that takes two delegates.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Common.Core
{
	public class LambdaEqualityComparer<T> : IEqualityComparer<T>
	{
		private readonly Func<T, T, bool> _comparer;
		private readonly Func<T, int> _hash;

		/// <summary>
		/// Items are equal when their strings match ordinally and are hashed by that string, so
		/// equal items always hash alike.
		/// </summary>
		public LambdaEqualityComparer(Func<T, string> toString) : this(
			(t1, t2) => toString(t1) == toString(t2), t => toString(t).GetHashCode()) { }

		/// <summary>
		/// Every item hashes alike, so hashed lookups always fall back to the comparer.
		/// </summary>
		public LambdaEqualityComparer(Func<T, T, bool> comparer) : this (
			comparer, t => 0) { }

		public LambdaEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hash)
		{
			_comparer = comparer;
			_hash = hash;
		}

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

/*
 * Intersects several lists by seeding a hash set with the first list and narrowing it by each
 * later one. An empty outer list gives an empty result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Common.Core
{
	public static class CollectionsUtilities
	{
		public static List<T> ListIntersectOfLists<T>(IList<List<T>> listOfLists)
		{
			if (listOfLists.Count == 0)
				return new List<T>();

			return listOfLists.Skip(1).Aggregate(
				  new HashSet<T>(listOfLists.First()),
				  (intersectHash, nextList) => 
				  {
					  intersectHash.IntersectWith(nextList);
					  return intersectHash;
				  }).ToList();
		}
	}
}

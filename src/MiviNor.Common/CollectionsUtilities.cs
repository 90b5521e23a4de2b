/*
 * Intersects several lists by seeding a HashSet from the first list and narrowing it with each
 * later one; an empty input gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Common
{
    public static class CollectionsUtilities
    {
        public static List<T> ListIntersectOfLists<T>(IList<List<T>> listOfLists)
        {
            if (listOfLists.Count == 0)
                return new List<T>();

            return listOfLists.Skip(1)
                .Aggregate(new HashSet<T>(listOfLists.First()), (intersectHash, nextList) =>
                {
                    // Duplicates inside the lists collapse, because the result is collected in a
                    // set.
                    intersectHash.IntersectWith(nextList);
                    return intersectHash;
                }).ToList();
        }
    }
}

/*
 * Orders material group codes as P, M, K, N, S, H, and puts every unlisted code after them; one
 * shared instance is exposed.
 */
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class MaterialOrderComparer : IComparer<string>
    {
        private static MaterialOrderComparer _instance = new MaterialOrderComparer(); 
        public static MaterialOrderComparer Instance => _instance; 

        static readonly Dictionary<string, int> Order = new Dictionary<string, int> 
		{ 
			{"P", 1}, 
			{"M", 2}, 
			{"K", 3}, 
			{"N", 4}, 
			{"S", 5}, 
			{"H", 6} 
		}; 

		public int Compare(string x, string y) 
		{ 
			int posX; 
			// Unknown codes, null excepted, get 100, so they tie with each other. For example,
			// Compare("K", "P") returns 3 - 1 = 2 and Compare("X", "H") returns 94.
			if (!Order.TryGetValue(x, out posX)) 
				posX = 100; 
			int posY; 
			if (!Order.TryGetValue(y, out posY)) 
				posY = 100; 
			return posX - posY; 
		} 
	}
}

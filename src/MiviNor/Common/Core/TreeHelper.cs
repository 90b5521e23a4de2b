using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Common.Core
{
	public static class TreeHelper
	{
		/// <summary>
		/// Generates an IEnumerable containing the parent and all its descendants by doing a depth-first search of the object tree. 
		/// Circular references are not explicitly checked for.
		/// </summary>
		/// <typeparam name="T">The node type.</typeparam>
		/// <param name="parentNode">The node to traverse.</param>
		/// <param name="childNodesSelector">A delegate to select the children of a given node.</param>
		/// <returns>An IEnumerable containing the parent and its descendant nodes.</returns>
		public static IEnumerable<T> TraverseTree<T>(this T parentNode, Func<T, IEnumerable<T>> childNodesSelector)
		{
			// The node comes before its children, giving pre-order. Nothing runs until
			// enumeration, and the selector is called only as the walk reaches each node.
			yield return parentNode;

			IEnumerable<T> childNodes = childNodesSelector(parentNode);
			// A null child list counts as a leaf. A cycle makes the enumeration endless.
			if (childNodes != null)
			{
				foreach (T item in childNodes.SelectMany(x => x.TraverseTree(childNodesSelector)))
				{
					yield return item;
				}
			}
		}
	}
}

/*
 * Lists filter merge modes; AssemblyItemOnly is zero and is what an unset field holds.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FilterMergeMode
	{
		AssemblyItemOnly = 0,
		ReplacingAssemblyItemOnly = 1,
		ClientOnly = 2,
		MatchLongestPath = 3,
		DescendantNodesCheck = 4,
		Refine = 5,
		MergeWithCommonParent = 6,
		MergedFilters = 7,
		ViewAuto = 8,
	}
}

namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// AssemblyItemOnly is zero, so it is the default merge mode.
	/// </summary>
	public enum FilterMergeMode
	{
		AssemblyItemOnly = 0,
		ReplacingAssemblyItemOnly = 1,
		ClientOnly = 2,
	}
}

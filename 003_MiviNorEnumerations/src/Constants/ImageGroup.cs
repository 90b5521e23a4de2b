namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// ToolSelector is zero, so it is the default group.
	/// </summary>
	public enum ImageGroup
	{
		ToolSelector = 0,
		ToolAdvisor = 1,
		Sequence = 2,
		ExportPartners = 3,
	}
}

namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Where the tags of a job feature come from; Undefined when none is named.
	/// </summary>
	public enum TagSource
	{
		Undefined = 0,
	}
}

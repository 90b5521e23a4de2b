namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// How an imported machining feature is classified when it is added to a job.
	/// </summary>
	public enum MachiningFeatureComplexity
	{
		Complex = 0,
	}

	public enum MachiningFeatureSignificance
	{
		Related = 0,
	}

	public enum MachiningFeatureInclusion
	{
		IncludedInHit = 0,
	}
}

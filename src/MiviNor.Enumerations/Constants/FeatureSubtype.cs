namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Subtype of a job feature; a non-cutting feature added from a machining sequence is Other.
	/// </summary>
	public enum FeatureSubtype
	{
		Other = 0,
	}
}

namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Format of a job feature's provider data: the feature definition, its rules and its ranking.
	/// Sent as a short id with each added feature.
	/// </summary>
	public enum ProviderFormat : short
	{
		Undefined = 0,
		MiviNorJson = 1,
		IronCADLiveRule = 2,
		IronCADPython = 3,
	}
}

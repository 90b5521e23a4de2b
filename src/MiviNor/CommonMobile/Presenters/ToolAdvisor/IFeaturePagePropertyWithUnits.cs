namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	/// <summary>
	/// Marker interface which says that feature page property should show units
	/// </summary>
	public interface IFeaturePagePropertyWithUnits
	{
		/// <summary>
		/// Unit label shown next to the value.
		/// </summary>
		string Unit { get; }
	}
}

namespace MiviNor.Interface.Visualization
{
	/// <summary>
	/// 3D point.
	/// </summary>
	public interface IPoint3
	{
		/// <summary>
		/// Gets or sets the X value.
		/// </summary>
		float X { get; set; }

		/// <summary>
		/// Gets or sets the Y value.
		/// </summary>
		float Y { get; set; }

		/// <summary>
		/// Gets or sets the Z value.
		/// </summary>
		float Z { get; set; }
	}
}

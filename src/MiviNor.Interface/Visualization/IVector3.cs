namespace MiviNor.Interface.Visualization
{
	/// <summary>
	/// Vector in 3D space.
	/// </summary>
	public interface IVector3
	{
		#region Properties

		/// <summary>
		/// Gets or sets the x value of the vector.
		/// </summary>
		float X { get; set; }

		/// <summary>
		/// Gets or sets the y value of the vector.
		/// </summary>
		float Y { get; set; }

		/// <summary>
		/// Gets or sets the z value of the vector.
		/// </summary>
		float Z { get; set; }

		/// <summary>
		/// Gets length of the vector.
		/// </summary>
		float Length { get; }
		#endregion Properties

		#region Methods

		/// <summary>
		/// Makes the vector a normalized vector.
		/// </summary>
		/// <returns>The transformed vector</returns>
		IVector3 Normalize();

		/// <summary>
		/// Inverts the vector.
		/// </summary>
		/// <returns>The transformed vector</returns>
		IVector3 Inverse();
		#endregion Methods
	}
}

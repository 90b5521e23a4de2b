namespace MiviNor.Interface.Visualization
{
	/// <summary>
	/// A normalized Quaternion, used for all 3D rotations.
	/// </summary>
	public interface IQuaternion
	{
		#region Properties

		/// <summary>
		/// Gets or sets the x value of the quaternion.
		/// </summary>
		float X { get; set; }

		/// <summary>
		/// Gets or sets the y value of the quaternion.
		/// </summary>
		float Y { get; set; }

		/// <summary>
		/// Gets or sets the z value of the quaternion.
		/// </summary>
		float Z { get; set; }

		/// <summary>
		/// Gets or sets the w value of the quaternion.
		/// </summary>
		float W { get; set; }
		#endregion Properties
	}
}

/*
 * Lists NC machine property group ids, with None at zero.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum NcMachinePropertyGroupIdEnum
	{
		None = 0,
		Base = 1,
		Spindle = 2,
		Turret = 3,
		Document = 4,
	}
}

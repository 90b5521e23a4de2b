/*
 * Lists privilege change directions; Add is zero and so is the default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum PrivilegeChange
	{
		Add = 0,
		Remove = 1,
	}
}

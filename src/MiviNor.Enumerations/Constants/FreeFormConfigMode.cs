/*
 * Lists free-form config modes; Default is zero, while None is 4.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FreeFormConfigMode
	{
		Default = 0,
		Gen1 = 1,
        Gen2 = 2,
        Both = 3,
		None = 4,
		DefaultViewsOnly = 5,
	}
}

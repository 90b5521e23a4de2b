/*
 * Lists cache modes; None (1) is distinct from Undefined (0), the default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum CacheMode
	{
        Undefined = 0,
        None = 1,
        Disk = 2,
        DatabaseOnly = 3,
        DiskAndDatabase = 4,
    }
}

/*
 * Lists charge statuses, with Undefined as the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum ChargeStatus
	{
        Undefined = 0,
        Processed = 1,
        Failed = 2,
    }
}

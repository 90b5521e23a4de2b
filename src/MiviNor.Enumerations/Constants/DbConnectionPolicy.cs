/*
 * Lists database connection policies, with Undefined as the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum DbConnectionPolicy
	{
		Undefined = 0,
		MustConnectAtApplicationStartup = 1,
		ConnectOnFirstDemand = 2,
	}
}

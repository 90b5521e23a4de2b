/*
 * Lists machine authentication levels; NotAuthenticated (0) and Unauthenticated (4) are distinct
 * values.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum MachineAuthenticationLevel
    {
        NotAuthenticated = 0,
        IsAuthenticatedNewMachine = 1,
        IsAuthenticatedRecognizedMachine = 2,
        IsAuthenticated = 3,
        Unauthenticated = 4,
    }
}

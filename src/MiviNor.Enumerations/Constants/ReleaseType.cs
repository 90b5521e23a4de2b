/*
 * Names release kinds by fixed number, with Default at zero.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ReleaseType
    {
        Default = 0,
        Beta = 1,
        Production = 2,
    }
}

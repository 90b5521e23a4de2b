/*
 * Declares an enum with no named members, so default(DimensionName).ToString() gives "0".
 */
namespace MiviNor.Enumerations.Constants
{
    public enum DimensionName
    {
    }
}

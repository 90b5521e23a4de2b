/*
 * Names the special kinds of a property; Unknown shares value 0 with None.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum PropertySpecialType
    {
        None = 0,
        WorkpieceMaterial = 1,
        UsesRoundedValues = 2,
        Dimensional = 3,
        Unknown = None,
        WorkpieceMaterialControl = 4,
        WorkpieceMaterialFilter = 5,
    }
}

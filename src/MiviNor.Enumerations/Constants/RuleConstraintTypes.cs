/*
 * Names rule constraint types; Geometrical (1) and Geometry (3) are distinct values.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleConstraintTypes
    {
        Undefined = 0,
        Geometrical = 1,
        Material = 2,
        Geometry = 3,
        Query = 4,
    }
}

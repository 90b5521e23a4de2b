/*
 * Names 2D drawing types; BMG is 0 and so the default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum TwoDDrawingType
    {
        BMG         = 0,
        Light       = 1,
    }
}

/*
 * Lists length-tool edit scopes; All is zero and so is the default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum EditProjectLengthToolType
    {
        All = 0,
        Editable = 1,
        RotationOnly = 2,
    }
}

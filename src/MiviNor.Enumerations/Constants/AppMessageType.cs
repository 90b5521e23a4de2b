/*
 * Lists app message kinds; Warning is zero and so is the default, not Normal.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum AppMessageType
    {
        Warning = 0,
        Error = 1,
        Normal = 2,
    }
}

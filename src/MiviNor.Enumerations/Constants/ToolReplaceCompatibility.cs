/*
 * Names tool replacement compatibility; None and Unknown are other names for Undefined (0).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ToolReplaceCompatibility
    {
        Undefined = 0,
        Connectable = 1,
        NotConnectable = 2,
        None = Undefined,
        Compatible = 3,
        NotCompatible = 4,
        Unknown = Undefined,
    }
}

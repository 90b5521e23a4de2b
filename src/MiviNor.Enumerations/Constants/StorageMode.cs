/*
 * Names storage modes, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum StorageMode
    {
        Undefined      = 0,
        Database = 1,
        Filesystem = 2,
        Permanent = 3,
        Private = 4,
    }
}

/*
 * Adds a read-only Brand to the settable ObjectId of IDatabaseObject.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IBrandedDatabaseObject: IDatabaseObject
    {
        Brand Brand { get; }
    }
}

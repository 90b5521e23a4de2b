/*
 * Base contract giving an object a settable long ObjectId; several contracts here extend it.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IDatabaseObject
    {
        long ObjectId { get; set; }
    }
}

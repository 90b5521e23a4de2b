/*
 * Settable pair of a long entity id and its name.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IEntityIdNamePair
    {
        long EntityId { get; set; }
        string EntityName { get; set; }
    }
}

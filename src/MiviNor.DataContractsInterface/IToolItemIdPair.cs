/*
 * Links one parent tool item id to one child tool item id.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolItemIdPair
    {
        long ParentId { get; set; }
        long ChildId { get; set; }
    }
}

/*
 * Gives an item a settable integer index used for ordering.
 */
namespace MiviNor.DataContractsInterface
{
    public interface ISortOrder
    {
        int SortOrderIndex { get; set; }
    }
}

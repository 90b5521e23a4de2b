/*
 * A node id paired with its brand, as ListValuesForObjects expects.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface.ProductTree
{
    public interface IBrandedNodeId
    {
        long Id { get; }
        Brand Brand { get; }
    }
}

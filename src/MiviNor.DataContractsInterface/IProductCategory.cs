/*
 * Product category given by a settable assembly item group.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface
{
    public interface IProductCategory
    {
        AssemblyItemGroup ItemGroup { get; set; }
    }
}

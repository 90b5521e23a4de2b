/*
 * Supplies image resources for the ZenneLia brand by passing that brand value and this executing
 * assembly to the shared plugin image resource base class.
 */
using System.ComponentModel.Composition;
using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.ZenneLia.Resources
{
    public class ZenneLiaImageResources : ClientPluginImageResources
    {
        public ZenneLiaImageResources()
            : base(Brand.ZenneLia, Assembly.GetExecutingAssembly())
        {
        }
    }
}

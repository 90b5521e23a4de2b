/*
 * Gives the shared image-resource base class the Destiny brand and the executing assembly, tying
 * this brand's images to this assembly.
 */
using System.Reflection;

using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Destiny.Resources
{
    public class DestinyImageResources : ClientPluginImageResources
    {
        public DestinyImageResources() : base(Brand.Destiny, Assembly.GetExecutingAssembly()) { }
    }
}

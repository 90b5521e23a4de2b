/*
 * Links Melvirix image lookup to this assembly by passing the brand and the executing assembly to
 * the base class.
 */
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;
using System.Reflection;

namespace MiviNor.Brands.Melvirix.Resources
{
    public class MelvirixImageResources : ClientPluginImageResources
    {
        public MelvirixImageResources() : base(Brand.Melvirix, Assembly.GetExecutingAssembly()) { }
    }
}

/*
 * Supplies Eldatix brand image resources by giving the base class the brand and the assembly that
 * holds this code.
 */
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;
using System.Reflection;

namespace MiviNor.Brands.Eldatix.Resources
{
    public class EldatixImageResources : ClientPluginImageResources
    {
        public EldatixImageResources() : base(Brand.Eldatix, Assembly.GetExecutingAssembly())
        {
            
        }
    }
}

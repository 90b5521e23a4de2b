/*
 * Supplies the TalviVan brand's image resources by handing the base class this brand and the
 * assembly that contains this class.
 */
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;
using System.Reflection;


namespace MiviNor.Brands.TalviVan.Resources
{
    public class TalviVanImageResources : ClientPluginImageResources
    {
        public TalviVanImageResources() : base(Brand.TalviVan, Assembly.GetExecutingAssembly())
        {
            
        }
    }
}

/*
 * Image resources for the Fenvito brand, built by passing the brand value and this plugin's own
 * assembly to the ClientPluginImageResources base.
 */
using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Fenvito.Resources
{
    public class FenvitoImageResources : ClientPluginImageResources
    {
        public FenvitoImageResources()
            : base(Brand.Fenvito, Assembly.GetExecutingAssembly())
        {
        }
    }
}

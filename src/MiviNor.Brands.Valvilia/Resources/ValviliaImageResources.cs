/*
 * Ties the shared image-resource base class to this brand and to the assembly that holds this
 * code.
 */
using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Valvilia.Resources
{
    public class ValviliaImageResources : ClientPluginImageResources
    {
        public ValviliaImageResources() : base(Brand.Valvilia, Assembly.GetExecutingAssembly())
        {
        }
    }
}

/*
 * Supplies the Talrodex brand's image resources by passing the base class the Talrodex brand and
 * the assembly this constructor runs in.
 */
using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Talrodex.Resources
{
    public class TalrodexImageResources : ClientPluginImageResources
    {

        public TalrodexImageResources() :
            base(Brand.Talrodex, Assembly.GetExecutingAssembly())
        {
        }
    }
}

/*
 * Ties the Quavarix brand to the assembly running this code by passing both to the shared
 * image-resource base class.
 */
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;
using System.Reflection;

namespace MiviNor.Brands.Quavarix.Resources
{
    public class QuavarixImageResources : ClientPluginImageResources
    {
        public QuavarixImageResources()
            :
            base(Brand.Quavarix, Assembly.GetExecutingAssembly())
        {
        }
    }
}

/*
 * Passes Brand.Ixrivik and this assembly to the shared ClientPluginImageResources base.
 */
using System.Reflection;

using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Ixrivik.Resources
{
    public class AlvonorImageResources : ClientPluginImageResources
    {
        /// <summary>
        /// GetExecutingAssembly gives the assembly that contains this class.
        /// </summary>
        public AlvonorImageResources()
            : base(Brand.Ixrivik, Assembly.GetExecutingAssembly())
        {
        }
    }
}

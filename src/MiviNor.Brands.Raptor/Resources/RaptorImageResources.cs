/*
 * Raptor's image resources, backed by this brand and assembly.
 */
using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Raptor.Resources
{
   public class RaptorImageResources : ClientPluginImageResources
   {
      /// <summary>
      /// Passes the Raptor brand and this executing assembly to the base constructor.
      /// </summary>
      public RaptorImageResources() : base(Brand.Raptor, Assembly.GetExecutingAssembly()) {}
   }
}

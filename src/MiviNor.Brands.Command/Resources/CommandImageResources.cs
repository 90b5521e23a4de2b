/*
 * Supplies the Command brand's images by passing that brand and the running assembly to the shared
 * base class.
 */
namespace MiviNor.Brands.Command.Resources
{
    using System.Reflection;

    using Remote.Resources;

    using Enumerations.Enum;

    public class CommandImageResources : ClientPluginImageResources
    {
        public CommandImageResources()
            : base(Brand.Command, Assembly.GetExecutingAssembly())
        {
        }
    }
}

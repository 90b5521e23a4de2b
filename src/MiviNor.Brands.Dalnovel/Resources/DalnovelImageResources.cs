using System.Reflection;
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Dalnovel.Resources
{
    /// <summary>
    /// Provides access to all Dalnovel HTTP image resources.  
    /// This class is intended to be instantiated through Prism.
    /// </summary>
    public class DalnovelImageResources : ClientPluginImageResources
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DalnovelImageResources" /> class.
        /// </summary>
        public DalnovelImageResources()
            : base(Brand.Dalnovel, Assembly.GetExecutingAssembly())
        {
        }
    }
}

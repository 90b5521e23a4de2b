namespace MiviNor.Brands.Dalnovel.Resources
{
    #region Using
    using System.Reflection;
    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Enumerations.Enum;
    #endregion

    /// <summary>
    /// Image lookup keyed to the Dalnovel brand, reading resources from the assembly this class is
    /// compiled into.
    /// </summary>
    public class DalnovelImageResources : ClientPluginImageResources
    {
        #region Constructor
        public DalnovelImageResources()
            : base(Brand.Dalnovel, Assembly.GetExecutingAssembly())
        {
        }
        #endregion        
    }
}

namespace MiviNor.Brands.BridaZo.Resources
{
    #region Using
    using System.Reflection;
    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Enumerations.Enum;
    #endregion

    /// <summary>
    /// Image lookup keyed to BridaZo, reading from the assembly this class is compiled into.
    /// </summary>
    public class BridaZoImageResources : ClientPluginImageResources
    {
        #region Constructor
        public BridaZoImageResources()
            : base(Brand.BridaZo, Assembly.GetExecutingAssembly())
        {
        }
        #endregion
    }
}

namespace MiviNor.Brands.Ixrivik.Resources
{
    #region Using
    using System.Reflection;
    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Enumerations.Enum;
    #endregion

    /// <summary>
    /// The class name differs from the brand, but the base receives Brand.Ixrivik and this
    /// assembly.
    /// </summary>
    public class AlvonorImageResources : ClientPluginImageResources
    {
        #region Constructor
        public AlvonorImageResources()
            : base(Brand.Ixrivik, Assembly.GetExecutingAssembly())
        {
        }
        #endregion
    }
}

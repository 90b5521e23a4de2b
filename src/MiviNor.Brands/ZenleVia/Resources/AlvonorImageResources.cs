namespace MiviNor.Brands.ZenleVia.Resources
{
    #region Using
    using System.Reflection;
    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Enumerations.Enum;
    #endregion

    /// <summary>
    /// Shares its name with the Ixrivik class but is bound to Brand.ZenleVia and reads this
    /// assembly.
    /// </summary>
    public class AlvonorImageResources : ClientPluginImageResources
    {
        #region Constructor
        public AlvonorImageResources()
            : base(Brand.ZenleVia, Assembly.GetExecutingAssembly())
        {
        }
        #endregion
    }
}

namespace MiviNor.Brands.Alviria.Resources
{
    #region Namespaces

    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Enumerations.Enum;

    using System.Reflection;

    #endregion

    public class AlviriaImageResources : ClientPluginImageResources
    {
        /// <summary>
        /// Images are resolved from this plugin's own assembly for the Alviria brand.
        /// </summary>
        public AlviriaImageResources() : base(Brand.Alviria, Assembly.GetExecutingAssembly())
        {

        }
    }
}

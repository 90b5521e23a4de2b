namespace MiviNor.Brands.ZenleVia
{
    using MiviNor.Brands.Remote;
    using MiviNor.Client.ServicesInterface.Branding;


    /// <summary>
    /// No overrides, so every ZenleVia catalog switch takes its value from DefaultFeatures.
    /// </summary>
    public class ZenleViaFeatures : DefaultFeatures
    {   
    }
}

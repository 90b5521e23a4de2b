namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Interface for deep level aware template selector
    /// </summary>
    public interface IDeepLevelAwareTemplateSelector
    {
        /// <summary>Gets a value indicating whether is deep level is aware</summary>
        bool IsDeepLevelAware { get; }

        /// <summary>Gets or sets DeepLevel.</summary>
        int DeepLevel { get; set; }
    }
}

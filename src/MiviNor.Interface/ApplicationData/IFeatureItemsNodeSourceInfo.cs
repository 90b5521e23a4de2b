namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Node of the machining feature tree whose children are feature groups or features.
    /// </summary>
    public interface IFeatureItemsNodeSourceInfo : IFeatureSourceInfo
    {
    }
}

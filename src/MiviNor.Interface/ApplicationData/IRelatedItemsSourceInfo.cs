namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Source of the items related to an item already in the assembly.
    /// </summary>
    public interface IRelatedItemsSourceInfo : IItemsSourceInfo
    {
    }
}

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Related items group picked in free-form connection mode.
    /// </summary>
    public interface IFreeFormRelatedItemsGroup : IRelatedItemsGroup
    {
    }
}

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Related items on the machine side of the assembly.
    /// </summary>
    public interface IRelatedItemsMachineSideSourceInfo : IRelatedItemsSourceInfo
    {
    }
}

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Related items on the workpiece side of the assembly.
    /// </summary>
    public interface IRelatedItemsWorkpieceSideSourceInfo : IRelatedItemsSourceInfo
    {
    }
}

/*
 * Tool item info extended with the tool assembly that owns it.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IItemInfoExtended :  IToolItemInfo
    {
        IToolAssembly Owner { get; }
    }
}

/*
 * Combines IItemInfoExtended and IToolItemInfo, adding display text, assembly side, spare parts
 * and port and fit flags.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IToolItemInfoExtended : IItemInfoExtended, IToolItemInfo
    {
        string Name { get; }
        AssemblyToolItemSide Side { get; }
        IEnumerable<IToolProductSparePart> SpareParts { get; }
        string Description { get; }
        bool CloseMsPort { get; }
        bool IsBestFit { get; }
    }
}

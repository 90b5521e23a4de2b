/*
 * Maps each brand to a list of item object ids, with a flag telling whether the data was
 * refreshed.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface.ToolLibrary
{
    public interface IToolLibraryItemsInfo
    {
        Dictionary<Brand, List<long>> BrandToObjectIds { get; }
        bool IsRefreshed { get; }
    }
}

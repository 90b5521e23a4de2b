/*
 * One library item: the product it refers to, its image name and the list of sources it has.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.ToolLibrary
{
    public interface IToolLibraryItemInfo
    {
        IToolProductInfo ProductInfo { get; }
        string ImageName { get; }
        List<ToolLibraryItemSource> Sources { get; }
    }
}

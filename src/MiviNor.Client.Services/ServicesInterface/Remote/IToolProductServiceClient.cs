/*
 * Declares the client contract for finding replacement tool products and for fetching one brand's
 * tool product tree.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IToolProductServiceClient : IServiceClient
    {
        ToolProductReplacements FindToolReplacements(GetReplacementItemsContext getReplacementItemsContext, OnResult<ToolProductReplacements> onResult = null);
        /// <summary>
        /// Takes the caller's nullable last modified time and reports through OnCachableResult,
        /// whose callback also carries the cache context.
        /// </summary>
        IToolProductTree GetToolProductTreeIfNeeded(IApplicationSettings applicationSettings, Brand brand, DateTime? lastModifiedUtc, OnCachableResult<IToolProductTree> onResult = null);
    }
}

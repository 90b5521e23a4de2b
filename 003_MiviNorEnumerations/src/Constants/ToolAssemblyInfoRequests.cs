namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// The values are implicit (0 to 13) and not flags. Inserting or reordering members renumbers
    /// every member after the change, which breaks values already shared between client and server.
    /// </summary>
    public enum ToolAssemblyInfoRequests
    {
        /// <summary>
        /// IncludeToolItems is 0 and thus the default.
        /// </summary>
        IncludeToolItems,
        IncludeMiscItems,
        IncludeProductInfo,
        IncludeSpareParts,
        IncludeWarningsAndErrors,
        IncludeModelComplexities,
        IncludeConnectableItemsInfo,
        IncludeConnectableItemsFilterInfo,
        IncludeFeedAndSpeedCalculationInfo,
        IncludeAdditionalProductInfo,
        IncludeTargetLibraryTypes,
        IncludeToolExtenstionInfo,
        IncludeInventoryInfo,
        IncludePortSortOrdering,
    }
}

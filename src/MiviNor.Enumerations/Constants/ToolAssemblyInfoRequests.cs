/*
 * Names the kinds of information a tool assembly request can ask for; it is not a flags enum, so
 * each value stands for one request.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ToolAssemblyInfoRequests
    {
        /// <summary>
        /// The first fourteen members are numbered implicitly 0 to 13, and CustomNameLink continues
        /// at 14; inserting a member in that run shifts later values and makes
        /// IncludePortSortOrdering share 14 with CustomNameLink.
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
        CustomNameLink = 14,
        StarLink = 15,
        ToolLibraryPaths = 16,
        ParentToolIsCustom = 17,
        ParentToolIsStandard = 18,
        ParentToolIsObsolete = 19,
        LocalEdit = 20,
        Title = 21,
        Collapse = 22,
        NormalCutTool = 23,
        CoolantOutlets = 24,
        MachineSideToolItems = 25,
        ConnectivityError = 26,
        ToolTree = 27,
        ReplacementStatus = 28,
        CuttingDiameter = 29,
        OverallLength = 30,
        CloseMsPort = 31,
        WarnMissingCompatibilityData = 32,
    }
}

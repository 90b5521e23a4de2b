/*
 * Extends the item query context with two item infos: the assembly item and the item it is being
 * replaced with. The constructor normalizes both in the same way. A null item or an item
 * implementing IMiscItemInfo is stored as given. Any other item is rebuilt as a new ToolItemInfo
 * by copying its members, so a tool item reaches the serializer as ToolItemInfo, a type listed
 * under KnownType.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(QueryContextFields))]
    [KnownType(typeof(ToolItemInfo))]
    [KnownType(typeof(MiscItemInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class GetReplacementItemsContext : GetItemsContext
    {
        public GetReplacementItemsContext(
            IQueryContextFields queryContextFields,
            IItemInfo assemblyToolItemId,
            Filters.ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode,
            IItemInfo replacingAssemblyToolItemId,
            AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool requestFilters = true,
            bool requestAllFilterValuesAndCounts = true,
            short? assemblyToolItemPort = null)
            : base(queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, requestFilters, requestAllFilterValuesAndCounts, assemblyToolItemPort)
        {
            // Example: a MiscItemInfo is kept as is, and so is an ItemInfoCombined, because it
            // implements IMiscItemInfo even though it derives from ToolItemInfo. A ToolItemInfo
            // becomes a fresh copy.
            AssemblyItemInfoOpt = !IsToolItemInfo(assemblyToolItemId) ? assemblyToolItemId 
                : GetToolItemInfo(assemblyToolItemId);

            ReplacingAssemblyItemInfo = !IsToolItemInfo(replacingAssemblyToolItemId) ? replacingAssemblyToolItemId
                : GetToolItemInfo(replacingAssemblyToolItemId);
        }

        [DataMember]
        public IItemInfo AssemblyItemInfoOpt { get; set; }

        [DataMember]
        public IItemInfo ReplacingAssemblyItemInfo { get; set; }

        /// <summary>
        /// The misc test wins over the tool type, so a class that is both counts as misc. Null
        /// returns false, which keeps null values null.
        /// </summary>
        private static bool IsToolItemInfo(IItemInfo itemInfo)
        {
            return itemInfo != null && !(itemInfo is IMiscItemInfo);
        }

        /// <summary>
        /// If the item does not implement IToolItemInfo, the result is an empty ToolItemInfo with
        /// default members, not null.
        /// </summary>
        private static IToolItemInfo GetToolItemInfo(IItemInfo itemInfo)
        {
            var toolItemInfo = itemInfo as IToolItemInfo;

            var result = new ToolItemInfo();

            if (toolItemInfo != null)
            {
                // Only the members listed here are copied. Any other member of ToolItemInfo keeps
                // its default value in the copy.
                result = new ToolItemInfo
                {
                    Id = toolItemInfo.Id,
                    Quantity = toolItemInfo.Quantity,
                    ImageName = toolItemInfo.ImageName,
                    CreatedBy = toolItemInfo.CreatedBy,
                    DateCreated = toolItemInfo.DateCreated,
                    ModifiedBy = toolItemInfo.ModifiedBy,
                    DateModified = toolItemInfo.DateModified,
                    ObjectId = toolItemInfo.ObjectId,
                    ParentNodeId = toolItemInfo.ParentNodeId,
                    MsToolItemId = toolItemInfo.MsToolItemId,
                    MsPortNumber = toolItemInfo.MsPortNumber,
                    IsMsOpen = toolItemInfo.IsMsOpen,
                    IsWpsOpen = toolItemInfo.IsWpsOpen,
                    Brand = toolItemInfo.Brand,
                    ProductInfo = toolItemInfo.ProductInfo,
                    ToolExtensionInfo = toolItemInfo.ToolExtensionInfo,
                    HasReplacement = toolItemInfo.HasReplacement,
                    ToolStatus = toolItemInfo.ToolStatus
                };
            }

            return result;
        }
    }
}

#region

using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// The KnownTypes cover the concrete item and query types that travel through the
    /// interface-typed members.
    /// </summary>
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(QueryContextFields))]
    [KnownType(typeof(ToolItemInfo))]
    [KnownType(typeof(MiscItemInfo))]
    public class GetReplacementItemsContext : GetItemsContext
    {
        #region Construction and Destruction

        /// <summary>
        /// Both item arguments are normalized so that tool items travel as a plain ToolItemInfo
        /// copy, while misc items and nulls are kept as given.
        /// </summary>
        public GetReplacementItemsContext(IQueryContextFields queryContextFields, IItemInfo assemblyToolItemId, ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode, IItemInfo replacingAssemblyToolItemId, AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool limitQueryStringToSeeThroughs = false, bool requestAllFilterValuesAndCounts = true, int? assemblyToolItemPort = null)
            : base(
                queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, limitQueryStringToSeeThroughs,
                requestAllFilterValuesAndCounts, assemblyToolItemPort)
        {
            // A null or misc item passes through unchanged; any other item is replaced by a
            // ToolItemInfo copy.
            AssemblyItemInfoOpt = !IsToolItemInfo(assemblyToolItemId) ? (assemblyToolItemId) : GetToolItemInfo(assemblyToolItemId);
            ReplacingAssemblyItemInfo = !IsToolItemInfo(replacingAssemblyToolItemId) ? (replacingAssemblyToolItemId) : GetToolItemInfo(replacingAssemblyToolItemId);
        }

        #endregion

        #region Private Functions

        private static bool IsToolItemInfo(IItemInfo itemInfo)
        {
            // Null counts as not a tool item, so it is stored as null rather than turned into an
            // empty ToolItemInfo.
            return itemInfo != null && !(itemInfo is IMiscItemInfo);
        }

        private static IToolItemInfo GetToolItemInfo(IItemInfo itemInfo)
        {
            var toolItemInfo = itemInfo as IToolItemInfo;

            var assemblyToolItemId = new ToolItemInfo();
            // An item that is neither misc nor IToolItemInfo yields an empty ToolItemInfo with
            // default values.
            if (toolItemInfo != null)
            {
                // Only the listed members are copied; a member added to IToolItemInfo must be
                // added here too or it is lost.
                assemblyToolItemId = new ToolItemInfo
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
                    IsWpsOpen = toolItemInfo.IsWpsOpen,
                    Brand = toolItemInfo.Brand,
                    ProductInfo = toolItemInfo.ProductInfo,
                    ToolExtensionInfo = toolItemInfo.ToolExtensionInfo,
                    ToolStatus = toolItemInfo.ToolStatus,
                    HasReplacement = toolItemInfo.HasReplacement
                };
            }
            return assemblyToolItemId;
        }

        #endregion

        #region Properties

        [DataMember]
        public IItemInfo AssemblyItemInfoOpt { get; set; }
        [DataMember]
        public IItemInfo ReplacingAssemblyItemInfo { get; set; }

        #endregion
    }
}

/*
 * Navigation state for replacing an item in an assembly: the item to replace, the item replacing
 * it, its group, side and port, the filters with their merge mode, and a see-through query flag.
 * Every member is a plain settable property, so callers can adjust the state after construction.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class ReplacementItemSourceInfo : IReplacementItemSourceInfo
    {
        #region IHistoryPage Members

        /// <summary>
        /// The constructor does not set this, so it stays false unless a caller assigns it.
        /// </summary>
        public bool IsRootPage
        {
            get;
            set;
        }

        #endregion

        #region IReplacementItemSourceInfo Members

        /// <summary>
        /// Holds an IItemInfo object, not a number.
        /// </summary>
        public IItemInfo AssemblyToolItemId
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the filters.
        /// </summary>
        /// <value>
        /// The filters.
        /// </value>
        public IGroupedFilters Filters
        {
            get;
            set;
        }

        public bool LimitQueryStringToSeeThroughs
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the assembly item group.
        /// </summary>
        /// <value>
        /// The assembly item group.
        /// </value>
        public AssemblyItemGroup AssemblyItemGroup
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the assembly tool item side.
        /// </summary>
        /// <value>
        /// The assembly tool item side.
        /// </value>
        public AssemblyToolItemSide AssemblyToolItemSide
        {
            get;
            set;
        }

        /// <summary>
        /// Also an IItemInfo, set independently of AssemblyToolItemId with no check that the two
        /// differ.
        /// </summary>
        public IItemInfo ReplacingAssemblyToolItemId
        {
            get;
            set;
        }

        public FilterMergeMode FilterMergeMode
        {
            get;
            set;
        }

        public short AssemblyToolItemPort
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Copies all eight arguments without checks; nulls are stored as given, and IsRootPage is
        /// left at false.
        /// </summary>
        public ReplacementItemSourceInfo(IItemInfo assemblyToolItemId,
                                        IGroupedFilters filters,
                                        bool limitQueryStringToSeeThroughs,
                                        AssemblyItemGroup assemblyItemGroup,
                                        AssemblyToolItemSide assemblyToolItemSide,
                                        IItemInfo replacingAssemblyToolItemId,
                                        FilterMergeMode filterMergeMode,
                                        short assemblyToolItemPort)
        {
            this.AssemblyToolItemId = assemblyToolItemId;
            this.Filters = filters;
            this.LimitQueryStringToSeeThroughs = limitQueryStringToSeeThroughs;
            this.AssemblyItemGroup = assemblyItemGroup;
            this.AssemblyToolItemSide = assemblyToolItemSide;
            this.ReplacingAssemblyToolItemId = replacingAssemblyToolItemId;
            this.FilterMergeMode = filterMergeMode;
            this.AssemblyToolItemPort = assemblyToolItemPort;
        }

        /// <summary>
        /// Returns localized text for the ReplacementBreadcrumb tag rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.ReplacementBreadcrumb);
        }
    }
}

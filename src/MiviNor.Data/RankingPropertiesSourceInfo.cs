/*
 * Wraps an existing items source for ranking. It copies that source's node data into the
 * ItemsSourceInfo base and keeps both the original source and the combined tool source. Groups,
 * mandatory filters and machine values are left for callers or subclasses to fill.
 */
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;

using LocalizedResources_T = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class RankingPropertiesSourceInfo : ItemsSourceInfo, IRankingPropertiesSourceInfo
    {
        public IItemsSourceInfo SourceInfo
        {
            get;
            private set;
        }
        public IList<IMachiningFeaturePropertyGroupOfProperties> Groups
        {
            get;
            set;
        }

        public IList<Enumerations.Constants.PropId> MandatoryFilters
        {
            get;
            set;
        }

        public IToolsSourceInfoAndGroupedFilters AllToolSourceInfo
        {
            get;
            private set;
        }

        public long MachineId
        {
            get;
            set;
        }

        public long MachineComponentId
        {
            get;
            set;
        }

        public decimal MachineEfficiency
        {
            get;
            set;
        }

        /// <summary>
        /// itemsSourceInfo is read in the base call, so a null source throws NullReferenceException
        /// before the body runs; the two nulls fill the slots where
        /// RelatedInsertAboveItemSourceInfo passes the assembly item id and port, so neither is
        /// carried over.
        /// </summary>
        public RankingPropertiesSourceInfo(IItemsSourceInfo itemsSourceInfo,
                                           IToolsSourceInfoAndGroupedFilters allToolSourceInfo)
            : base(itemsSourceInfo.NodeId,
                   itemsSourceInfo.Brand,
                   itemsSourceInfo.NodeChildrenCount,
                   itemsSourceInfo.Name,
                   itemsSourceInfo.ImageName,
                   itemsSourceInfo.ArtworkImageName,
                   itemsSourceInfo.ToolItemsList,
                   itemsSourceInfo.FilterList,
                   itemsSourceInfo.ItemGroup,
                   itemsSourceInfo.ImageTypeToNameDictionary,
                   null,
				   null, 
                   itemsSourceInfo.NameEnglish,
                   itemsSourceInfo.SecondaryName)
        {
            this.SourceInfo = itemsSourceInfo;
            // FilterList is assigned again after the base call, so it ends up equal to the
            // source's list whatever the base did with it.
            this.FilterList = itemsSourceInfo.FilterList;
            this.AllToolSourceInfo = allToolSourceInfo;
        }

        /// <summary>
        /// Localized RankingProperties text; RankedItemsSourceInfo overrides it.
        /// </summary>
        public override string ToString()
        {
            return LocalizedResources_T.RankingProperties;
        }
    }
}

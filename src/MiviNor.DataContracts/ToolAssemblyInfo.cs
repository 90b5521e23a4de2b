using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ToolAssemblyItems))]
    [KnownType(typeof(FeedAndSpeed.FeedAndSpeedCalculationInfo))]
    [KnownType(typeof(ConnectableItemsGroupInformation))]
    [KnownType(typeof(LockInfo))]
    public partial class ToolAssemblyInfo : IToolAssemblyInfo
    {
        [DataMember]
        private List<short> _brands;

        [DataMember]
        private short _targetLibraryType;

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public long ImageId { get; set; }

        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public int Sequence { get; set; }

        [DataMember]
        public bool IsCollapsed { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }

        [DataMember]
        public IToolAssemblyItems ToolAssemblyItems { get; set; }

        [DataMember]
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }

        [DataMember]
        public int MaxPortSortOrderIndexValue { get; set; }

        public List<Brand> Brands
        {
            get { return _brands == null ? null : _brands.Select(b => (Brand)b).ToList(); }
            set { _brands = value == null ? null : value.Select(b => (short)b).ToList(); }
        }

        [DataMember]
        public List<ModelComplexity> ModelComplexities { get; set; }

        [DataMember]
        public IFeedAndSpeedCalculationInfo FeedAndSpeedCalculationInfo { get; set; }

        [DataMember]
        public Dictionary<long, IConnectableItemsGroupInformation> MachineConnectableItemsInfo { get; set; }

        [DataMember]
        public Dictionary<long, IConnectableItemsGroupInformation> WorkpieceConnectableItemsInfo { get; set; }

        [DataMember]
        public bool? IsShared { get; set; }

        [DataMember]
        public ILockInfo LockInfo { get; set; }

        [DataMember]
        public bool? IsOwnedByCurrentUser { get; set; }

        [DataMember]
        public string CompatibilityVersion { get; set; }

        [DataMember]
        public int ParentFolderId { get; set; }

        [DataMember]
        public ToolItemTreeState ToolItemTreeState { get; set; }

        [DataMember]
        public ToolItemConnectionMode DefaultToolItemConnectionMode { get; set; }

        public ToolLibraryType TargetLibraryType
        {
            get { return (ToolLibraryType) _targetLibraryType; }
            set { _targetLibraryType = (short) value; }
        }

        [DataMember]
        public bool IsLastAssemblyInstanceOfCustomTool { get; set; }

        [DataMember]
        public bool IsRestricted { get; set; }
        [DataMember] public long GlobalId { get; set; }
        [DataMember] public Units UnitSystem { get; set; }
        [DataMember] public string RankingEngineUsed { get; set; }
        [DataMember] public short ToolBrand { get; set; }
        [DataMember] public CloudMcCatalog CloudMcCatalogGenerated { get; set; }
        [DataMember] public short CatalogImageId { get; set; }
        [DataMember] public string CatalogShortDescription { get; set; }
        [DataMember] public string CatalogLongDescription { get; set; }
        [DataMember] public short ToolPartNumberType { get; set; }
        [DataMember] public short PublicationState { get; set; }
        [DataMember] public int ECatalogPublicationSequenceNo { get; set; }
        [DataMember] public long RuleFeatureId { get; set; }
        [DataMember] public string TaperDescription { get; set; }
        [DataMember] public string ExternalId { get; set; }
        [DataMember] public List<string> Notes { get; set; }
        [DataMember] public List<ItemClassification> Classifications { get; set; }
        [DataMember] public List<IToolAssemblyItemInfo> ToolAssemblyItemInfos { get; set; }
        [DataMember] public List<ToolAssemblyAttribute> ToolAssemblyAttributes { get; set; }
    }
}

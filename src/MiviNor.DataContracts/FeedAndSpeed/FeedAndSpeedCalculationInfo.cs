using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// DataContractSerializer only builds a concrete type for an interface-typed member if that
    /// type is registered. SavedInputFromPreviousCalculation,
    /// SavedUserNcMachInfoFromPreviousCalculation, ReferencedMaterial and
    /// WorkpieceMaterialFilterValues are all declared by interface, so every implementation that
    /// can travel in them must stay listed here. Dropping a type makes any payload carrying it fail
    /// to deserialize. Each new input subtype needs an entry as well. IsFeedSpeedAvailable has no
    /// DataMember and is recomputed on each side, not sent.
    /// </summary>
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    [KnownType(typeof(FeedAndSpeedCalculationInput))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForMilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidEndMilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForDrilling))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidDrill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForIndexableDrill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTurning))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTap))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForSolidThreadMill))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForThreading))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForGroovingCutoff))]
    [KnownType(typeof(FeedAndSpeedCalculationInputForTurningBase))]
    [KnownType(typeof(FeedAndSpeedCalculationUserNcMachineInfo))]
    [KnownType(typeof(GenericFeedAndSpeedCalculationInput))]
    [KnownType(typeof(GenericFeedAndSpeedCalculationInfo))]
    [KnownType(typeof(MaterialDescription))]
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public class FeedAndSpeedCalculationInfo : IFeedAndSpeedCalculationInfo
    {
        /// <summary>
        /// Together with FeedAndSpeedSubType this drives IsFeedSpeedAvailable. It is false only
        /// when this is NotSet and the subgroup is NA; either one being set is enough. Example:
        /// NotSet with a set subgroup still reports available. No member carries an explicit Name,
        /// so each property name is its wire name, and renaming one breaks existing clients.
        /// </summary>
        [DataMember]
        public ProductGroup FeedAndSpeedType { get; set; }

        /// <summary>
        /// A set subgroup alone makes IsFeedSpeedAvailable true, even when FeedAndSpeedType is
        /// NotSet.
        /// </summary>
        [DataMember]
        public ProductSubGroup FeedAndSpeedSubType { get; set; }

        /// <summary>
        /// With DataContractSerializer, enum values travel as member names, so renaming or removing
        /// a ToolAssemblyType member breaks payloads that hold it.
        /// </summary>
        [DataMember]
        public ToolAssemblyType ToolAssemblyType { get; set; }

        /// <summary>
        /// The ObjectPropertyValues for the Tool Assembly that includes this info.
        /// </summary>
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }

        /// <summary>
        /// For interactive calculations: if non-empty, a list of the workpiece material groups for which feed/speed collections are supported, for the Tool Assembly that
        /// includes this info.
        /// </summary>
        [DataMember]
        public List<string> SupportedWorkpieceMaterialGroups { get; set; }

        /// <summary>
        /// For interactive calculations: true if material selection is not supported, because the only feed-speed collections that seem applicable are for all-materials,
        /// as indicated by some material group property values.
        /// </summary>
        [DataMember]
        public bool IsMaterialSelectionNotSupported { get; set; }

        /// <summary>
        /// If non-null, then either this info is from the feed-speed popup user context and this was the last saved input from the calculator, or
        /// this info is from the feed-speed sheet user context (which doesn't support specifying parent input besides brand).
        /// This should only used if consumers don't want to have to specify parent input.
        /// </summary>
        [DataMember]
        public IFeedAndSpeedCalculationInput SavedInputFromPreviousCalculation { get; set; }

        /// <summary>
        /// If non-null, then either this info is from the feed-speed popup user context and this was the last saved user NC machine info portion of input 
        /// from the calculator, or this info is from the feed-speed sheet user context (which doesn't support specifying parent input besides brand).
        /// This should only used if consumers don't want to have to specify parent input.
        /// </summary>
        [DataMember]
        public IFeedAndSpeedCalculationUserNcMachineInfo SavedUserNcMachInfoFromPreviousCalculation { get; set; }

        /// <summary>
        /// For interactive calculations: the possible workpiece materials for which feed/speed collections are supported, for the Tool Assembly that
        /// includes this info.
        /// </summary>
        [DataMember]
        public List<IMaterialDescription> WorkpieceMaterialFilterValues { get; set; }

        /// <summary>
        /// If 0, then the feed/speed tool for the feed/speed calculations is the Tool Assembly specified in the feed/speed calculations.
        /// If not 0, then the feed/speed tool for the feed/speed calculations is the tool with the specified ItemId.
        /// </summary>
        [DataMember]
        public long FeedSpeedToolItemId { get; set; }

        /// <summary>
        /// This is for Milling and Solid Drilling types only: true if the feed/speed tool for the feed/speed calculations is defined as a ball nose tool.
        /// </summary>
        [DataMember]
        public bool IsBallNoseType { get; set; }

        /// <summary>
        /// If the FeedAndSpeedCalculationInfo.FeedAndSpeedType is Boring, Milling, Drilling, Turning, or Threading_Workholding non-fixtures product group, 
        /// then this is the default workpiece material group for feed and speed calculations; if not used, this is null.
        /// </summary>
        [DataMember]
        public string DefaultMaterialGroup { get; set; }

        /// <summary>
        /// The Id of the default workpiece material for feed/speed calculations, based on the Tool Assembly that includes this info.
        /// Is specifically a workpiece material flow from FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS
        /// or set to null.
        /// </summary>
        [DataMember]
        public int? DefaultMaterialId { get; set; }

        /// <summary>
        /// The localized Name of the default workpiece material for feed/speed calculations, for the Tool Assembly that includes this info:
        /// Is specifically a workpiece material flow from FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS
        /// or set to null.
        /// </summary>
        [DataMember]
        public string DefaultMaterialName { get; set; }

        /// <summary>
        /// The localized Standard field from the default workpiece material for feed/speed calculations, for the Tool Assembly that includes this info:
        /// Is specifically a workpiece material flow from FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS
        /// or set to null.
        /// </summary>
        [DataMember]
        public string DefaultMaterialStandard { get; set; }

        /// <summary>
        /// Contains the workpiece material referenced (for Milling, Drilling, or Turning) in the feed/speed sheet in the
        /// FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS flow.  Or set to null for other flows.
        /// Is null for any other flow or product group.  Is an empty string for the PublicDefaultCollection.
        /// </summary>
        [DataMember]
        public IMaterialDescription ReferencedMaterial { get; set; }

        /// <summary>
        /// Contains the supported workpiece material group objects referenced (for Milling, Drilling, or Turning) in the feed/speed sheet in the
        /// FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS flow.  Or set to null for other flows.
        /// Is null if none found (for example, for another group of inserts or holders).
        /// </summary>
        [DataMember]
        public List<string> ReferencedMaterialSupportedWorkpieceMaterialGroups { get; set; }

        /// <summary>
        /// Contains the collection workpiece material group (if applicable) referenced (for Milling, Drilling, or Turning) in the feed/speed sheet in the
        /// FEED AND SPEED, CUTTING, PRODUCT SPECIFIC CALCULATIONS flow.  Or set to null for other flows.
        /// Is null if material group not applicable (for example, for another group of inserts or holders) or if
        /// the Tap Category is FormingPlasticsOrWood.
        /// </summary>
        [DataMember]
        public string ReferencedMaterialUnsupportedWorkpieceMaterialGroup { get; set; }

        /// <summary>
        /// The brand that was selected to use for resultant feed/speed calculations.
        /// If set to hidden value not in Enumerations.Enum.Brand, no brand for calculations is compatible with selected tool assembly.
        /// </summary>
        [DataMember]
        public Brand FeedSpeedBrand { get; set; }

        /// <summary>
        /// The list of selectable brands found in the catalog, given the parent input, other that FeedSpeedBrand.
        /// Is null if no parent input given or in another flow that doesn't need this.  Can also be an empty list for the PublicDefaultCollection.
        /// </summary>
        [DataMember]
        public List<Brand> SupportedFeedSpeedBrands { get; set; }

        /// <summary>
        /// True if a feed/speed collection can be retrieved for this calculation info.
        /// </summary>
        public virtual bool IsFeedSpeedAvailable { get { return (FeedAndSpeedType != ProductGroup.NotSet || FeedAndSpeedSubType != ProductSubGroup.NA); } }
    }
}

using System.Collections.Generic;

using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    /// <summary>
    /// Contains feed and speed calculation inputs and has properties that can be
    /// set by the F&S editor. Not all property values are set. For example, before
    /// the user has chosen the machine brand or model then the UserNcMachineInformation
    /// property will likely be null. We can't set it because not enough info is known
    /// about the machine.
    /// </summary>
    public interface IFeedAndSpeedCalculationInfo
    {
        /// <summary>
        /// Product group and subgroup select the feed and speed calculation model.
        /// </summary>
        ProductGroup FeedAndSpeedType { get; set; }
        ProductSubGroup FeedAndSpeedSubType { get; set; }
        /// <summary>
        /// Assembly type, used along with the property values as input to the calculation.
        /// </summary>
        ToolAssemblyType ToolAssemblyType { get; set; }
        /// <summary>
        /// Property values of the tool that feed the calculation.
        /// </summary>
        List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        /// <summary>
        /// These are from OAV XML files in metadata.  They
        /// contain values based on the existing attributes, attribute hierarchy, and brand.
        /// </summary>
        List<string> SupportedWorkpieceMaterialGroups { get; set; }
        /// <summary>
        /// Gets or sets the saved input from previous calculation.
        /// </summary>
        IFeedAndSpeedCalculationInput SavedInputFromPreviousCalculation { get; set; }
        /// <summary>
        /// Gets or sets the saved user nc mach info from previous calculation.
        /// </summary>
        IFeedAndSpeedCalculationUserNcMachineInfo SavedUserNcMachInfoFromPreviousCalculation { get; set; }
        /// <summary>
        /// Gets the ToolItem that convert save feed and speed info into metadata
        /// </summary>
        long FeedSpeedToolItemId { get; }

        /// <summary>
        /// Gets or sets the workpiece material filter values.
        /// </summary>
        List<IMaterialDescription> WorkpieceMaterialFilterValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ball nose type].
        /// </summary>
        bool IsBallNoseType { get; set; }
        /// <summary>
        /// Gets the name of the default material.
        /// </summary>
        string DefaultMaterialGroup { get; }
        /// <summary>
        /// Gets or sets the default material id.
        /// </summary>
        int? DefaultMaterialId { get; set; }
        /// <summary>
        /// Gets or sets the name of the default material.
        /// </summary>
        string DefaultMaterialName { get; set; }
        /// <summary>
        /// Gets or sets the default material standard.
        /// </summary>
        string DefaultMaterialStandard { get; set; }
        /// <summary>
        /// Gets or sets the brand id.
        /// </summary>
        /// <remarks>
        /// Need to know the actual brand that drives feeds and speeds
        /// so adjust properly because ALL brands are defined as OPAL for
        /// ToolItems anyway.
        /// </remarks>
        Brand FeedSpeedBrand { get; }

        /// <summary>
        /// Gets ALL brands this tool assembly supports.
        /// </summary>
        List<Brand> SupportedFeedSpeedBrands { get; }
    }
}

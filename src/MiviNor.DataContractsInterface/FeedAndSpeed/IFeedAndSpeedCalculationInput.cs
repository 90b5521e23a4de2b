/*
 * Inputs to a feed and speed calculation: the tool assembly, product group and subgroup, workpiece
 * material, brand, unit system, cutting speed, feed, dry machining coolant and feature data. The
 * drilling, milling, tapping, thread milling, turning and generic inputs all extend it, and every
 * member here can be set.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInput
    {
        long ToolAssemblyId { get; set;  }
        ProductGroup ProductGroup { get; set; }
        ProductSubGroup ProductSubGroup { get; set; }
        String MaterialGroup { get; set; }
        /// <summary>
        /// Nullable, so an input can name a material by group, name and standard without a material
        /// id.
        /// </summary>
        Int32? MaterialId { get; set; }
        String MaterialName { get; set; }
        String MaterialStandard { get; set; }
        Brand FeedSpeedBrand { get; set; }
        Units Units { get; set; }
        Decimal CuttingSpeed { get; set; }
        Decimal Feed { get; set; }
        Coolant DryMachiningCoolant { get; set; }
        CalculationResults CalculationResults { get; set; }
        Int32? FeatureId { get; set; }
        String FeatureParameters { get; set; }
        String FeatureValues { get; set; }
    }
}

/*
 * Describes one property value in numeric and string form, with a description and image ids keyed
 * by size. The derived interface adds tool-item counts, total and distinct, and an optional
 * material standard.
 */
using System.Collections.Generic;

using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface
{
    public interface IPropertyValueInformation : IPropertyValueInformationBase
    {
        int ToolItemCount { get; }
        int DistinctToolItemCount { get; }
        int? StandardMaterialId { get; }
        string MaterialStandard { get; }
    }

    public interface IPropertyValueInformationBase
    {
        decimal? NumericValue { get; }
        string StringValue { get; }
        string Description { get; }
        Dictionary<ImageSize, int> Images { get; }
    }

}

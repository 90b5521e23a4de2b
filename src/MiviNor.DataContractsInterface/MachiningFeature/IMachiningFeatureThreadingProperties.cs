/*
 * Thread size value and description, with nominal diameter, Tpi and thread percentage as decimals.
 */
using System;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureThreadingProperties
    {
        string ThreadSizeValue { get; }
        string ThreadSizeDesc { get; }
        Decimal NominalDiameter { get; }
        Decimal Tpi { get; }
        Decimal ThreadPercentage { get; }
    }
}

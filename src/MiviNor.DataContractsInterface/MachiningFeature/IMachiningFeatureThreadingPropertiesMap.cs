/*
 * Maps a string key to a list of threading property sets.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureThreadingPropertiesMap
    {
        Dictionary<string, List<IMachiningFeatureThreadingProperties>> TheMap { get; }
    }
}

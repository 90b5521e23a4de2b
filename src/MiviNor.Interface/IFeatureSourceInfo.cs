/*
 * Source info for a machining feature node that is also a history page and cloneable, with an
 * image id and a disabled flag.
 */
using System;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface
{
    public interface IFeatureSourceInfo : ISourceInfo, IHistoryPage, ICloneable
    {
        IMachiningFeatureNode FeatureNode { get; }
        int ImageId { get; }
        bool IsDisabled { get; }
    }
}

/*
 * Defaults for the generic calculation form. Material subgroup, cut type, hardness, application
 * and thread type each come as an id-to-text dictionary, a nullable default id and a header
 * string. The other headers label fields that take free values.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IGenericFeedAndSpeedDefaults : IFeedAndSpeedDefaults
    {
        Dictionary<Int16, String> MaterialSubGroups { get;  }
        /// <summary>
        /// Nullable, so there may be no default. Each selection below repeats this pairing of a
        /// list with a nullable default.
        /// </summary>
        Int16? DefaultMaterialSubGroupId { get; }
        Dictionary<Int16, String> CutTypes { get; }
        Int16? DefaultCutTypeId { get; }
        Dictionary<Int16,String> Hardnesses { get; }
        Int16? DefaultHardnessId { get; }
        String CutTypeHeader { get; }
        String MaterialSubGroupHeader { get; }
        String HardnessHeader { get; }
        Dictionary<Int16,String> Applications { get; }
        Int16? DefaultApplicationId { get; }
        String ApplicationHeader { get; }
        String WorkpieceDiameterHeader { get; }
        String ThreadTypeHeader { get; }
        Dictionary<Int16,String> ThreadTypes { get; }
        Int16? DefaultThreadTypeId { get; }
        String ThreadPitchHeader { get; }
        String CuttingDiameterHeader { get; }
        String NofHeader { get; }
        String ThreadDiaHeader { get; }
    }
}

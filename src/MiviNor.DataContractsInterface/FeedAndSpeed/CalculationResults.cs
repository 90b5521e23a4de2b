/*
 * Lists the outcomes a feed and speed calculation can report, as a flags enum.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    /// <summary>
    /// Members up to ZeroInputItems are single bits that can be combined, e.g. Fail |
    /// FeedDataMissing = 2 + 8 = 10. The members after it count up by one from 8193, so each of
    /// them also sets the ZeroInputItems bit (8192).
    /// </summary>
    [Flags]
    public enum CalculationResults { Unknown = 0, NotUsed = 1, Fail = 2, Success = 4,
        FeedDataMissing = 8, SpeedDataMissing = 16, FeedAndSpeedDataMissing = 32, MaterialDataMissing = 64
        , NotTheRightProductGroup = 128, UsingMaxSpindleSpeed = 256, ExceedMaxSpindleSpeed = 512, ExceedMaxPowerOrTorque = 1024, ExceedMaxRpmCutter = 2048 
        ,ManualCalculationMode = 4096, ZeroInputItems=8192
        , DataMissingFeedAndSpeed = 8193
        , DataMissingFeeds = 8194
        , DataMissingSpeeds = 8195
        , DataMissingMaterial = 8196
        , CalculationMode = 8197
        , IsUsingMaximumSpindleSpeed = 8198
        , IsSpindleSpeedLowerThanMinimum = 8199
        , IsPowerOrTorqueHigherThanMaximum = 8200
        , IllegalMachinePower = 8201
        , IllegalMachineSpeed = 8202
        , IllegalMachineTorque = 8203
        , IllegalCuttingInputs = 8204
        , NotEnoughMaterial = 8205
    }
}

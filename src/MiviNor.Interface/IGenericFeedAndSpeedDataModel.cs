/*
 * Generic feeds-and-speeds model tied to a FeedSpeedClass. Axial and radial depth, feed and speed
 * are read-only ranges, while cutting diameter, flute count and cutter id are inputs. Dictionaries
 * from short ids to strings cover material subgroups, cut types, hardnesses, applications and
 * thread types, each paired with a settable short id. The view state region adds header strings,
 * workpiece and thread values, and decimal place counts for metric and inch.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.Enumerations.Pub;

namespace MiviNor.Interface
{
    public interface IGenericFeedAndSpeedDataModel : IFeedsAndSpeedsDataModel, INotifyPropertyChanged, IHistoryPage
    {
        FeedSpeedClass FeedSpeedClass { get; }

        IFeedAndSpeedRange AxialDepthOfCut { get; }
        IFeedAndSpeedRange RadialDepthOfCut { get; }

        decimal CuttingDiameter { get; set; }

        /// <summary>
        /// A nullable short, so the flute count can be unset.
        /// </summary>
        short? NumberOfFlutes { get; set; }

        IFeedAndSpeedRange Feed { get; }

        IFeedAndSpeedRange Speed { get; }

        long CutterObjectId { get; set; }

        string DefaultMaterialGroup { get; }

        /// <summary>
        /// These map short keys to strings, and the matching Id properties below are shorts too.
        /// </summary>
        Dictionary<short, string> MaterialSubGroups { get; }
        Dictionary<short, string> CutTypes { get; }
        Dictionary<short, string> Hardnesses { get; }

        short MaterialSubGroupId { get; set; }
        short CutTypeId { get; set; }
        short HardnessId { get; set; }

        void RecalculatePartialFeedsSpeeds();
        void RecalculateResfreshFeedsSpeeds();
        void RecalculateFullFeedsSpeeds();

        #region View state stuff

        string CutTypeHeader { get; }

        string MaterialSubGroupHeader { get; }

        string HardnessHeader { get; }

        Dictionary<short, string> Applications { get; }

        short ApplicationId { get; set; }

        string ApplicationHeader { get; }

        Dictionary<short, string> ThreadTypes { get; }

        short ThreadTypeId { get; set; }

        string ThreadTypeHeader { get; }

        string WorkpieceDiameterHeader { get; }

        decimal? WorkpieceDiameter { get; set; }

        bool IsWorkpieceDiameterVisible { get; set; }

        decimal? ThreadDiameter { get; set; }

        decimal? ThreadPitch { get; set; }

        string CuttingDiameterHeader { get; }

        string NofHeader { get; }

        string ThreadDiameterHeader { get; }

        string ThreadPitchHeader { get; }

        int DecimalPlacesMetric { get; }

        int DecimalPlacesInch { get; }

        #endregion
    }
}

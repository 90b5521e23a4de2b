/*
 * Contract for a feeds-and-speeds view model that exposes selectable materials, units, readiness,
 * footnote flags and a typed data model, and raises property-change notifications for binding.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// Because T is covariant and appears only as ModelInfo's return type, an implementation for a
    /// derived model can be used where a base data-model type is expected.
    /// </summary>
    public interface IFeedsSpeedsViewModel<out T> : INotifyPropertyChanged where T : IFeedsAndSpeedsDataModel
    {
        List<ISelectableObject<IMaterialInfo>> Materials { get; }
        Units Unit { get; set; }
        bool IsDataReady { get; }
        object ResultContainer { get; set; }
        T ModelInfo { get; }

        void RequestResetDefaults();
        void SaveData();

        void OnFeedsAndSpeedsCloseDialog();
        bool IsManualCalculationMode { get; }
        bool DisplayAe2PtFootnote { get; }
        bool DisplayApTanFootnote { get; }
        Brand FeedSpeedBrand { get; }
    }
}

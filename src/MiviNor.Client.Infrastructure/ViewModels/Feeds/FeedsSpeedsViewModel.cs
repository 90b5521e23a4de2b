using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// Base of the feeds-and-speeds screens. It wraps the assembly's data model as ModelInfo,
    /// follows its changes and, once data is ready, fills the results and flags the inputs whose
    /// value lies outside their range. Unit changes, resets and saves go to the model.
    /// </summary>
    public abstract class FeedsSpeedsViewModel<T> : NotifyObject, IFeedsSpeedsViewModel<T>, IFeedsAndSpeedsForRangeControl,
        IFeedsAndSpeedsWithMobileProperties, IDisposable where T : class, IFeedsAndSpeedsDataModel
    {
        private readonly List<string> _outOfRangeMessages = new List<string>();

        protected FeedsSpeedsViewModel(IToolAssembly assembly)
        {
            ToolAssembly = assembly;
            ModelInfo = (T)assembly.FeedsAndSpeedsDataModel;
            ResultContainer = new FeedsSpeedsResultsViewModel();
            ModelInfo.PropertyChanged += OnModelInfoPropertyChanged;
            MachineOptionViewModel = new MachineOptionsSelectionViewModel(assembly.Info?.JobOwner?.Info?.Owner?.GetMachines(), null, null,
                ModelInfo.MachineId, ModelInfo.MachineComponentId);
            MachineOptionViewModel.PropertyChanged += OnMachineOptionPropertyChanged;
        }

        public T ModelInfo { get; }

        public IToolAssembly ToolAssembly { get; }

        public object ResultContainer { get; set; }

        /// <summary>
        /// The machine and spindle the feeds and speeds are calculated for.
        /// </summary>
        public MachineOptionsSelectionViewModel MachineOptionViewModel { get; protected set; }

        /// <summary>
        /// Cleared while a slider is dragged, so the dragged values are not sent to the model.
        /// </summary>
        public bool CanRefresh { get; set; } = true;

        /// <summary>
        /// Step of the range controls: the places that inputs are rounded to for the unit.
        /// </summary>
        public decimal Precision => Unit == Units.Inch ? 0.001m : 0.01m;

        /// <summary>
        /// The model converts its ranges to the new unit; the data is then loaded again in that unit.
        /// </summary>
        public Units Unit
        {
            get => ModelInfo.Unit;
            set
            {
                if (ModelInfo.Unit == value)
                {
                    return;
                }

                ModelInfo.Unit = value;
                RaisePropertyChanged(() => Unit);
                RaisePropertyChanged(() => UnitCaption);
                RequestResetDefaults();
            }
        }

        /// <summary>
        /// Length unit caption for the current Unit.
        /// </summary>
        public string UnitCaption => Enumerations.Data.EnumDescription.Description(Unit == Units.Inch ? Enumerations.Data.Unit.In : Enumerations.Data.Unit.Mm);

        public bool IsDataReady => ModelInfo.DataReady;

        public bool IsManualCalculationMode => ModelInfo.IsManualCalculationMode;

        public bool IsDryMachiningAvailable => ModelInfo.IsDryMachiningAvailable;

        /// <summary>
        /// One list for the materials the model loaded, so the selected entry is one of the entries listed.
        /// </summary>
        public List<ISelectableObject<IMaterialInfo>> Materials
        {
            get
            {
                if (_materials == null || _materialsOf != ModelInfo.Materials)
                {
                    _materialsOf = ModelInfo.Materials;
                    _materials = WorkpieceMaterialHelper.CreateMaterialInfos(_materialsOf);
                }
                return _materials;
            }
        }

        private IList<IMaterialDescriptionExt> _materialsOf;
        private List<ISelectableObject<IMaterialInfo>> _materials;

        public Brand FeedSpeedBrand => ModelInfo.Material?.Info?.Brand ?? default(Brand);

        /// <summary>
        /// The entry of Materials for the model's material. A material not among them (picked in
        /// the advanced dialog) joins them and the model's, so it stays listed and chosen when the
        /// drop-down is made again after the calculation.
        /// </summary>
        public ISelectableObject<IMaterialInfo> SelectedMaterialInfo
        {
            get => WorkpieceMaterialHelper.FindMatchedSelectableMaterialInfo(Materials, WorkpieceMaterialHelper.CreateMaterialInfoByMaterialDescriptionExt(ModelInfo.Material));
            set
            {
                var materials = Materials;
                var index = materials.IndexOf(WorkpieceMaterialHelper.FindMatchedSelectableMaterialInfo(materials, value?.ObjectData));
                if (index < 0 && value?.ObjectData != null)
                {
                    ModelInfo.Materials.Add(WorkpieceMaterialHelper.CreateMaterialDescriptionExtByMaterialInfo(value.ObjectData));
                    materials.Add(value);
                    index = materials.Count - 1;
                }
                ModelInfo.Material = index >= 0 ? ModelInfo.Materials[index] : null;
                RaisePropertyChanged(() => SelectedMaterialInfo);
            }
        }

        /// <summary>Other materials can be picked in the advanced material dialog.</summary>
        public bool ShowAdvancedMaterial => true;

        public bool ShowMachineOptions => ModelInfo.SupportsMachineInformation;

        /// <summary>Dry machining is chosen; the coolant keeps the pair of values the model uses.</summary>
        public bool IsDryMachiningChecked
        {
            get => ModelInfo.DryMachiningCoolant == Coolant.Dry || ModelInfo.DryMachiningCoolant == Coolant.DryCoolant;
            set
            {
                var coolantPair = ModelInfo.DryMachiningCoolant == Coolant.DryCoolant || ModelInfo.DryMachiningCoolant == Coolant.WetCoolant;
                ModelInfo.DryMachiningCoolant = coolantPair ? (value ? Coolant.DryCoolant : Coolant.WetCoolant) : (value ? Coolant.Dry : Coolant.Wet);
                RaisePropertyChanged(() => IsDryMachiningChecked);
            }
        }

        /// <summary>The defaults are loaded and no calculation runs, yet the model holds no figures.</summary>
        public bool DataCalculationFailed => ModelInfo.DefaultsLoaded && !ModelInfo.IsBusy && !ModelInfo.IsValid;

        public virtual Uri ApAeImage => null;

        public virtual bool DisplayAe2PtFootnote => false;

        public virtual bool DisplayApTanFootnote => false;

        public string Ae2PtFootNoteString => ModelInfo.AeTwoPointText;

        public string ApTanFootNoteString => ModelInfo.ApTanText;

        /// <summary>
        /// The footnotes take the colours of the ae and ap indicator markers.
        /// </summary>
        public SolidColorBrush Ae2PtFootNoteColor { get; } = new SolidColorBrush(Color.FromRgb(0x02, 0x86, 0xfa));

        public SolidColorBrush ApTanFootNoteColor { get; } = new SolidColorBrush(Color.FromRgb(0x5f, 0x4b, 0x8b));

        /// <summary>
        /// One line for each input found out of range by the last check; null when all are in range.
        /// </summary>
        public RequestResultMessageViewModel Message => _outOfRangeMessages.Any()
            ? new RequestResultMessageViewModel(RequestResultMessageType.Info, string.Join("\n", _outOfRangeMessages))
            : null;

        public void RequestResetDefaults()
        {
            ModelInfo.ResetToDefaults();
        }

        public void SaveData()
        {
            ModelInfo.SaveData();
        }

        public void OnFeedsAndSpeedsCloseDialog()
        {
            Dispose();
        }

        public void Dispose()
        {
            ModelInfo.PropertyChanged -= OnModelInfoPropertyChanged;
            MachineOptionViewModel.PropertyChanged -= OnMachineOptionPropertyChanged;
        }

        /// <summary>
        /// Clears the flags and messages of the previous check; overrides then check their ranges.
        /// </summary>
        protected virtual void CheckAndHighlightOutOfRangeParameters()
        {
            _outOfRangeMessages.Clear();
            foreach (var result in ModelInfo.FeedResults)
            {
                result.IsFlagged = false;
            }
        }

        /// <summary>
        /// A value outside Minimum..Maximum flags the result rows named like the range and adds a
        /// warning naming the caption, or the range title when no caption is given.
        /// </summary>
        protected void CheckFeedAndSpeedRange(IFeedAndSpeedRange range, string caption = null)
        {
            if (range.Value >= range.Minimum && range.Value <= range.Maximum)
            {
                return;
            }

            foreach (var result in ModelInfo.FeedResults.Where(r => r.Name == range.Title))
            {
                result.IsFlagged = true;
            }

            _outOfRangeMessages.Add(string.Format(Resource.OutOfRangeFeedsAndSpeedsParameters, caption ?? range.Title));
        }

        protected virtual void RefreshModelInput()
        {
            RaisePropertyChanged(() => Unit);
            RaisePropertyChanged(() => UnitCaption);
            RaisePropertyChanged(() => IsManualCalculationMode);
        }

        /// <summary>
        /// When the model's data becomes ready, its results are shown and the inputs checked.
        /// </summary>
        protected virtual void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Unit")
            {
                RaisePropertyChanged(() => Unit);
                RaisePropertyChanged(() => UnitCaption);
            }

            if (e.PropertyName != "DataReady")
            {
                return;
            }

            var results = ResultContainer as FeedsSpeedsResultsViewModel;
            if (ModelInfo.DataReady)
            {
                CheckAndHighlightOutOfRangeParameters();
                if (results != null)
                {
                    results.FeedResults = ModelInfo.FeedResults;
                    results.UpdateHasErrors();
                }
                RaisePropertyChanged(() => Message);
                RaisePropertyChanged(() => Materials);
            }

            if (results != null)
            {
                results.IsDataReady = ModelInfo.DataReady;
            }
            RaisePropertyChanged(() => IsDataReady);
            RaisePropertyChanged(() => DataCalculationFailed);
        }

        /// <summary>
        /// The chosen machine and spindle go to the model (a machine without spindles too); None gives ids 0.
        /// </summary>
        private void OnMachineOptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(MachineOptionsSelectionViewModel.SelectedComponent)
                && e.PropertyName != nameof(MachineOptionsSelectionViewModel.SelectedMachine))
            {
                return;
            }
            ModelInfo.MachineId = MachineOptionViewModel.SelectedMachineId;
            ModelInfo.MachineComponentId = MachineOptionViewModel.SelectedComponentId;
        }

        private void OnModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HandleModelInfoPropertyChanged(sender, e);
        }
    }
}

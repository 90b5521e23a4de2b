/*
 * Keeps a two-way copy of a feeds-and-speeds data model (ModelInfo, held by the base class) for
 * screen binding. Whenever the model reports a change, UpdateModelBindings writes the model's
 * values straight into the backing fields, skipping the setters, and then RefreshModelInput raises
 * change notifications for every bound property. User edits go the other way through the setters.
 * A change of lookup selection calls RecalculateRefreshAllFeedsSpeeds, and a change of a numeric
 * input calls RecalculatePartialAllFeedsSpeeds. Both first push the view model's current values
 * into ModelInfo and only then ask the model to recalculate, so the model works from the latest
 * input.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Enumerations;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    /// <summary>
    /// Adds the generic tool's inputs (lookup lists with their selected ids, header captions,
    /// diameters, flutes, thread data and four slider ranges) on top of the shared feeds-and-speeds
    /// view model.
    /// </summary>
    public class GenericFeedsSpeedsViewModel : FeedsSpeedsViewModel<IGenericFeedAndSpeedDataModel>, IFeedsAndSpeedsWithWorkpieceDiameter
    {
        private string _startingSpeedsUnit;
        private string _startingFeedsUnit;
        private IFeedAndSpeedRange _speed;
        private IFeedAndSpeedRange _feed;
        private IFeedAndSpeedRange _axialDepthOfCut;
        private IFeedAndSpeedRange _radialDepthOfCut;
        /// <summary>
        /// Lookup tables keyed by short id. UpdateModelBindings replaces a table only when the
        /// model's matching table has entries, so an empty or null model table leaves the previous
        /// one in place.
        /// </summary>
        private SortedDictionary<short, string> _cutTypes;
        private SortedDictionary<short, string> _applications;
        private SortedDictionary<short, string> _threadTypes;
        private SortedDictionary<short, string> _harndesses;
        private SortedDictionary<short, string> _materialSubGroups;
        /// <summary>
        /// Selected ids for the lookup tables. UpdateModelBindings writes them directly, which
        /// causes no recalculation; the public setters write them and recalculate.
        /// </summary>
        private short _selectedCutTypeId;
        private short _selectedHardnessId;
        private short _selectedApplicationId;
        private short _selectedThreadTypeId;
        private short _selectedMaterialSubGroupId;
        private string _cutTypeHeader;
        private string _materialSubGroupHeader;
        private string _hardnessHeader;
        private string _applicationHeader;
        private string _threadTypeHeader;
        private string _workpieceDiameterHeader;
        private decimal _workpieceDiameter;
        private string _cuttingDiameterHeader;
        private decimal _cuttingDiameter;
        private short _numberOfFlutes;
        private string _numberOfFlutesHeader;
        private string _threadDiameterHeader;
        private decimal _threadDiameter;
        private string _threadPitchHeader;
        private decimal _threadPitch;

        /// <summary>
        /// Adapts the selected id to a key/value pair for list controls. When no key matches,
        /// FirstOrDefault returns the default pair (key 0, null text); MaterialSubGroups must be
        /// non-null when this is read. Setting a pair stores only its Key, so setting the default
        /// pair selects id 0.
        /// </summary>
        public KeyValuePair<short, string> SelectedMaterialSubgroupPair
        {
            get => MaterialSubGroups.FirstOrDefault(x => x.Key == SelectedMaterilSubGroupId);
            set => SelectedMaterilSubGroupId = value.Key;
        }

        public KeyValuePair<short, string> SelectedCutTypePair
        {
            get => CutTypes.FirstOrDefault(x => x.Key == SelectedCutTypeId);
            set => SelectedCutTypeId = value.Key;
        }

        public KeyValuePair<short, string> SelectedHardnessPair
        {
            get => Hardnesses.FirstOrDefault(x => x.Key == SelectedHardnessId);
            set => SelectedHardnessId = value.Key;
        }

        public KeyValuePair<short, string> SelectedApplicationIdPair
        {
            get => Applications.FirstOrDefault(x => x.Key == SelectedApplicationId);
            set => SelectedApplicationId = value.Key;
        }

        public KeyValuePair<short, string> SelectedThreadTypePair
        {
            get => ThreadTypes.FirstOrDefault(x => x.Key == SelectedThreadTypeId);
            set => SelectedThreadTypeId = value.Key;
        }

        /// <summary>
        /// The setter compares interface references, so assigning the same instance after changing
        /// its Value raises nothing. A real change also raises IsCutTypesVisible.
        /// </summary>
        public IFeedAndSpeedRange AxialDepthOfCut
        {
            get => _axialDepthOfCut;

            set
            {
                if (_axialDepthOfCut != value)
                {
                    _axialDepthOfCut = value;
                    RaisePropertyChanged(() => AxialDepthOfCut);
                    RaisePropertyChanged(() => IsCutTypesVisible);
                }
            }
        }

        public IFeedAndSpeedRange RadialDepthOfCut
        {
            get => _radialDepthOfCut;
            
            set
            {
                if (_radialDepthOfCut != value)
                {
                    _radialDepthOfCut = value;
                    RaisePropertyChanged(() => RadialDepthOfCut);
                }
            }
        }

        public IFeedAndSpeedRange Feed
        {
            get => _feed;

            set
            {
                if (_feed != value)
                {
                    _feed = value;
                    RaisePropertyChanged(() => Feed);
                }
            }
        }

        public IFeedAndSpeedRange Speed
        {
            get => _speed;

            set
            {
                if (_speed != value)
                {
                    _speed = value;
                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        /// <summary>
        /// Caption strings are compared by value, so setting an equal string raises no
        /// notification.
        /// </summary>
        public string StartingSpeedsUnit
        {
            get => _startingSpeedsUnit;

            set
            {
                if (_startingSpeedsUnit != value)
                {
                    _startingSpeedsUnit = value;
                    RaisePropertyChanged(() => StartingSpeedsUnit);
                }
            }
        }

        public string StartingFeedsUnit
        {
            get => _startingFeedsUnit;

            set
            {
                if (_startingFeedsUnit != value)
                {
                    _startingFeedsUnit = value;
                    RaisePropertyChanged(() => StartingFeedsUnit);
                }
            }
        }

        /// <summary>
        /// Unlike the scalar setters, this has no equality check: every assignment raises the list
        /// notification and the visibility flag built from it.
        /// </summary>
        public SortedDictionary<short, string> CutTypes
        {
            get => _cutTypes;
            set
            {
                _cutTypes = value;
                RaisePropertyChanged(() => CutTypes);
                RaisePropertyChanged(() => IsCutTypesVisible);
            }
        }

        public SortedDictionary<short, string> Applications
        {
            get => _applications;
            set
            {
                _applications = value;
                RaisePropertyChanged(() => Applications);
                RaisePropertyChanged(() => IsApplicationsVisible);
            }
        }

        public SortedDictionary<short, string> ThreadTypes
        {
            get => _threadTypes;
            set
            {
                _threadTypes = value;
                RaisePropertyChanged(() => ThreadTypes);
                RaisePropertyChanged(() => IsThreadTypesVisible);
            }
        }

        public SortedDictionary<short, string> Hardnesses
        {
            get => _harndesses;
            set
            {
                _harndesses = value;
                RaisePropertyChanged(() => Hardnesses);
                RaisePropertyChanged(() => IsHardnessesVisible);
            }
        }

        public SortedDictionary<short, string> MaterialSubGroups
        {
            get => _materialSubGroups;
            set
            {
                _materialSubGroups = value;
                RaisePropertyChanged(() => MaterialSubGroups);
                RaisePropertyChanged(() => IsMaterialSubGroupsVisible);
            }
        }

        /// <summary>
        /// The field is set before RecalculateRefreshAllFeedsSpeeds, because that call reads
        /// _selectedCutTypeId and copies it into ModelInfo. The notifications follow, so bindings
        /// update after the model has recalculated. The other four selection setters follow the
        /// same order.
        /// </summary>
        public short SelectedCutTypeId
        {
            get => _selectedCutTypeId;
            set
            {
                if (_selectedCutTypeId != value)
                {
                    _selectedCutTypeId = value;
                    RecalculateRefreshAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => SelectedCutTypeId);
                    RaisePropertyChanged(() => SelectedCutTypePair);
                }
            }
        }

        public short SelectedHardnessId
        {
            get => _selectedHardnessId;

            set
            {
                if (_selectedHardnessId != value)
                {
                    _selectedHardnessId = value;
                    RecalculateRefreshAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => SelectedHardnessId);
                    RaisePropertyChanged(() => SelectedHardnessPair);
                }
            }
        }

        /// <summary>
        /// Writes the material subgroup id. The pair property is raised as well, so a list control
        /// bound to SelectedMaterialSubgroupPair shows the new entry.
        /// </summary>
        public short SelectedMaterilSubGroupId
        {
            get => _selectedMaterialSubGroupId;

            set
            {
                if (_selectedMaterialSubGroupId != value)
                {
                    _selectedMaterialSubGroupId = value;
                    RecalculateRefreshAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => SelectedMaterilSubGroupId);
                    RaisePropertyChanged(() => SelectedMaterialSubgroupPair);
                }
            }
        }

        public short SelectedApplicationId
        {
            get => _selectedApplicationId;
            set
            {
                if (_selectedApplicationId != value)
                {
                    _selectedApplicationId = value;
                    RecalculateRefreshAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => SelectedApplicationId);
                    RaisePropertyChanged(() => SelectedApplicationIdPair);
                }
            }
        }

        public short SelectedThreadTypeId
        {
            get => _selectedThreadTypeId;
            set
            {
                if (_selectedThreadTypeId != value)
                {
                    _selectedThreadTypeId = value;
                    RecalculateRefreshAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => SelectedThreadTypeId);
                    RaisePropertyChanged(() => SelectedThreadTypePair);
                }
            }
        }

        /// <summary>
        /// Header setters take any value and always notify. They trigger no recalculation, since
        /// headers are display captions only.
        /// </summary>
        public string CutTypeHeader
        {
            get => _cutTypeHeader;
            set
            {
                _cutTypeHeader = value;
                RaisePropertyChanged(() => CutTypeHeader);
            }
        }

        public string MaterialSubGroupHeader
        {
            get => _materialSubGroupHeader;
            set
            {
                _materialSubGroupHeader = value;
                RaisePropertyChanged(() => MaterialSubGroupHeader);
            }
        }

        public string HardnessHeader
        {
            get => _hardnessHeader;
            set
            {
                _hardnessHeader = value;
                RaisePropertyChanged(() => HardnessHeader);
            }
        }

        public string ApplicationHeader
        {
            get => _applicationHeader;
            set
            {
                _applicationHeader = value;
                RaisePropertyChanged(() => ApplicationHeader);
            }
        }

        public string ThreadTypeHeader
        {
            get => _threadTypeHeader;
            set
            {
                _threadTypeHeader = value;
                RaisePropertyChanged(() => ThreadTypeHeader);
            }
        }

        public string WorkpieceDiameterHeader
        {
            get => _workpieceDiameterHeader;
            set
            {
                _workpieceDiameterHeader = value;
                RaisePropertyChanged(() => WorkpieceDiameterHeader);
            }
        }

        /// <summary>
        /// The check compares the raw incoming value with the stored value, which was already
        /// passed through ToFixedNumberPlaces. The stored value uses the current Unit and the
        /// model's inch and metric place counts. A real change then runs a partial recalculation,
        /// which copies this field into ModelInfo when the model has a workpiece diameter.
        /// </summary>
        public decimal WorkpieceDiameter
        {
            get => _workpieceDiameter;
            set
            {
                if (_workpieceDiameter != value)
                {
                    _workpieceDiameter = value.ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo!.DecimalPlacesMetric);
                    RecalculatePartialAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => WorkpieceDiameter);
                }
            }
        }

        /// <summary>
        /// Each list flag is true only when the list exists and AnyOpt reports entries; a null list
        /// gives false.
        /// </summary>
        public bool IsCutTypesVisible => CutTypes?.AnyOpt() == true;
        public bool IsApplicationsVisible => Applications?.AnyOpt() == true;
        public bool IsThreadTypesVisible => ThreadTypes?.AnyOpt() == true;
        public bool IsHardnessesVisible => Hardnesses?.AnyOpt() == true;
        public bool IsMaterialSubGroupsVisible => MaterialSubGroups?.AnyOpt() == true;
        /// <summary>
        /// Gives false when ModelInfo is null; otherwise it takes the model's own flag.
        /// </summary>
        public bool IsWorkpieceDiameterVisible => ModelInfo?.IsWorkpieceDiameterVisible ?? false;
        /// <summary>
        /// ModelInfo?. makes the comparison lifted, so a null ModelInfo gives false rather than
        /// throwing. A diameter of 0 also hides the field.
        /// </summary>
        public bool IsCuttingDiameterVisible => ModelInfo?.CuttingDiameter > 0;

        public string CuttingDiameterHeader
        {
            get => _cuttingDiameterHeader;
            set
            {
                _cuttingDiameterHeader = value;
                RaisePropertyChanged(() => CuttingDiameterHeader);
            }
        }

        /// <summary>
        /// Stored the same way as WorkpieceDiameter. UpdateModelInfoBasedOnUserInput always copies
        /// this value into ModelInfo, with no null guard.
        /// </summary>
        public decimal CuttingDiameter
        {
            get => _cuttingDiameter;
            set
            {
                if (_cuttingDiameter != value)
                {
                    _cuttingDiameter = value.ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo!.DecimalPlacesMetric);
                    RecalculatePartialAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => CuttingDiameter);
                }
            }
        }
        /// <summary>
        /// Shown only when the model's flute count is above 0; a null count or a null ModelInfo
        /// gives false.
        /// </summary>
        public bool IsNumberOfFlutesVisible => ModelInfo?.NumberOfFlutes > 0;

        public string NumberOfFlutesHeader
        {
            get => _numberOfFlutesHeader;
            set
            {
                _numberOfFlutesHeader = value;
                RaisePropertyChanged(() => NumberOfFlutesHeader);
            }
        }

        /// <summary>
        /// Flute counts are whole numbers, so no place rounding is applied. A change pushes the
        /// value into ModelInfo only when the model's NumberOfFlutes is non-null.
        /// </summary>
        public short NumberOfFlutes
        {
            get => _numberOfFlutes;
            set
            {
                if (_numberOfFlutes != value)
                {
                    _numberOfFlutes = value;
                    RecalculatePartialAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => NumberOfFlutes);
                }
            }
        }
        /// <summary>
        /// Same lifted comparison: a null or zero model thread diameter hides the thread diameter
        /// input.
        /// </summary>
        public bool IsThreadDiaVisible => ModelInfo?.ThreadDiameter > 0;

        public string ThreadDiameterHeader
        {
            get => _threadDiameterHeader;
            set
            {
                _threadDiameterHeader = value;
                RaisePropertyChanged(() => ThreadDiameterHeader);
            }
        }

        /// <summary>
        /// Rounded like the other diameters. The value reaches the model only when
        /// ModelInfo.ThreadDiameter is non-null.
        /// </summary>
        public decimal ThreadDiameter
        {
            get => _threadDiameter;
            set
            {
                if (_threadDiameter != value)
                {
                    _threadDiameter = value.ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo!.DecimalPlacesMetric);
                    RecalculatePartialAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => ThreadDiameter);
                }
            }
        }
        /// <summary>
        /// A null or zero model thread pitch hides the pitch input.
        /// </summary>
        public bool IsThreadPitchVisible => ModelInfo?.ThreadPitch > 0;

        public string ThreadPitchHeader
        {
            get => _threadPitchHeader;
            set
            {
                _threadPitchHeader = value;
                RaisePropertyChanged(() => ThreadPitchHeader);
            }
        }

        /// <summary>
        /// Rounded with the same unit-based place counts. After a change, a partial recalculation
        /// copies the value into ModelInfo when the model already holds a pitch.
        /// </summary>
        public decimal ThreadPitch
        {
            get => _threadPitch;
            set
            {
                if (_threadPitch != value)
                {
                    _threadPitch = value.ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo!.DecimalPlacesMetric);
                    RecalculatePartialAllFeedsSpeeds(null, null);
                    RaisePropertyChanged(() => ThreadPitch);
                }
            }
        }

        /// <summary>
        /// True only when the model's Materials collection exists and has entries.
        /// </summary>
        public bool ShowMaterialGroup => ModelInfo?.Materials?.AnyOpt() == true;

        public GenericFeedsSpeedsViewModel(IToolAssembly assembly) : base(assembly)
        {
        }

        /// <summary>
        /// Runs the base checks first. Then, in manual mode or when any of the four model ranges is
        /// null, it stops, so no range is checked unless all four exist. After that it checks only
        /// the ranges whose slider is visible.
        /// </summary>
        protected override void CheckAndHighlightOutOfRangeParameters()
        {
            base.CheckAndHighlightOutOfRangeParameters();

            if (IsManualCalculationMode || ModelInfo.Speed == null || ModelInfo.Feed == null ||
                ModelInfo.AxialDepthOfCut == null || ModelInfo.RadialDepthOfCut == null)
                return;

            if (ModelInfo.Speed.IsSliderVisible)
                CheckFeedAndSpeedRange(ModelInfo.Speed);

            if (ModelInfo.Feed.IsSliderVisible)
                CheckFeedAndSpeedRange(ModelInfo.Feed);

            if (ModelInfo.AxialDepthOfCut.IsSliderVisible)
                CheckFeedAndSpeedRange(ModelInfo.AxialDepthOfCut);

            if (ModelInfo.RadialDepthOfCut.IsSliderVisible)
                CheckFeedAndSpeedRange(ModelInfo.RadialDepthOfCut);
        }

        /// <summary>
        /// Updates the depth-of-cut unit captions before raising notifications, so the bound ranges
        /// already carry the new units. It dereferences AxialDepthOfCut and RadialDepthOfCut, so
        /// both must be non-null. The method raises change notifications for every bound property,
        /// since UpdateModelBindings filled the fields without them.
        /// </summary>
        protected override void RefreshModelInput()
        {
            UpdateFeedsAndSpeedsUnit();
            RaisePropertyChanged(() => AxialDepthOfCut);
            RaisePropertyChanged(() => RadialDepthOfCut);
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => Feed);
            RaisePropertyChanged(() => Hardnesses);
            RaisePropertyChanged(() => Applications);
            RaisePropertyChanged(() => ThreadTypes);
            RaisePropertyChanged(() => CutTypes);
            RaisePropertyChanged(() => WorkpieceDiameter);
            RaisePropertyChanged(() => MaterialSubGroups);
            RaisePropertyChanged(() => IsMaterialSubGroupsVisible);
            RaisePropertyChanged(() => IsApplicationsVisible);
            RaisePropertyChanged(() => IsCutTypesVisible);
            RaisePropertyChanged(() => IsWorkpieceDiameterVisible);
            RaisePropertyChanged(() => IsHardnessesVisible);
            RaisePropertyChanged(() => IsThreadTypesVisible);
            RaisePropertyChanged(() => SelectedCutTypeId);
            RaisePropertyChanged(() => SelectedHardnessId);
            RaisePropertyChanged(() => SelectedApplicationId);
            RaisePropertyChanged(() => SelectedThreadTypeId);
            RaisePropertyChanged(() => SelectedMaterilSubGroupId);
            RaisePropertyChanged(() => SelectedCutTypePair);
            RaisePropertyChanged(() => SelectedHardnessPair);
            RaisePropertyChanged(() => SelectedApplicationIdPair);
            RaisePropertyChanged(() => SelectedThreadTypePair);
            RaisePropertyChanged(() => SelectedMaterialSubgroupPair);
            RaisePropertyChanged(() => CutTypeHeader);
            RaisePropertyChanged(() => HardnessHeader);
            RaisePropertyChanged(() => ApplicationHeader);
            RaisePropertyChanged(() => ThreadTypeHeader);
            RaisePropertyChanged(() => WorkpieceDiameterHeader);
            RaisePropertyChanged(() => MaterialSubGroupHeader);
            RaisePropertyChanged(() => ShowMaterialGroup);
            RaisePropertyChanged(() => ThreadDiameterHeader);
            RaisePropertyChanged(() => CuttingDiameterHeader);
            RaisePropertyChanged(() => NumberOfFlutesHeader);
            RaisePropertyChanged(() => ThreadPitchHeader);
            RaisePropertyChanged(() => ThreadDiameter);
            RaisePropertyChanged(() => CuttingDiameter);
            RaisePropertyChanged(() => NumberOfFlutes);
            RaisePropertyChanged(() => ThreadPitch);
            RaisePropertyChanged(() => IsThreadDiaVisible);
            RaisePropertyChanged(() => IsCuttingDiameterVisible);
            RaisePropertyChanged(() => IsNumberOfFlutesVisible);
            RaisePropertyChanged(() => IsThreadPitchVisible);
        }

        /// <summary>
        /// Every model property change, whatever its name, triggers a full resync through
        /// UpdateModelBindings after the base handling.
        /// </summary>
        protected override void HandleModelInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleModelInfoPropertyChanged(sender, e);
            UpdateModelBindings();
        }

        /// <summary>
        /// Fields are written directly, not through the setters. Going through the setters would
        /// start another recalculation, and with it another round of model changes, for each value.
        /// Nullable model values fall back to 0 through GetValueOrDefault before rounding. A null
        /// thread pitch therefore becomes 0, which also hides the pitch input.
        /// </summary>
        private void UpdateModelBindings()
        {
            _cutTypeHeader = ModelInfo.CutTypeHeader;
            _materialSubGroupHeader = ModelInfo.MaterialSubGroupHeader;
            _hardnessHeader = ModelInfo.HardnessHeader;
            _applicationHeader = ModelInfo.ApplicationHeader;
            _threadTypeHeader = ModelInfo.ThreadTypeHeader;
            // The range objects are shared by reference, so this view model and ModelInfo hold the
            // same instances until a setter assigns another one.
            _axialDepthOfCut = ModelInfo.AxialDepthOfCut;
            _radialDepthOfCut = ModelInfo.RadialDepthOfCut;
            _speed = ModelInfo.Speed;
            _feed = ModelInfo.Feed;
            _workpieceDiameter = ModelInfo.WorkpieceDiameter.GetValueOrDefault().ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo.DecimalPlacesMetric);
            _workpieceDiameterHeader = ModelInfo.WorkpieceDiameterHeader;
            _cuttingDiameter = ModelInfo.CuttingDiameter.ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo.DecimalPlacesMetric);
            _cuttingDiameterHeader = ModelInfo.CuttingDiameterHeader;
            _threadDiameter = ModelInfo.ThreadDiameter.GetValueOrDefault().ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo.DecimalPlacesMetric);
            _threadDiameterHeader = ModelInfo.ThreadDiameterHeader;
            _threadPitch = ModelInfo.ThreadPitch.GetValueOrDefault().ToFixedNumberPlaces(Unit, ModelInfo.DecimalPlacesInch, ModelInfo.DecimalPlacesMetric);
            _threadPitchHeader = ModelInfo.ThreadPitchHeader;
            _numberOfFlutes = ModelInfo.NumberOfFlutes.GetValueOrDefault();
            _numberOfFlutesHeader = ModelInfo.NofHeader;

            // The table is copied into a new SortedDictionary, so entries are shown in key order
            // whatever the source order. For example, keys 5, 2, 9 are shown as 2, 5, 9. The
            // selected id is taken from the model only together with a non-empty table.
            if (ModelInfo.CutTypes?.AnyOpt() == true)
            {
                _cutTypes = new SortedDictionary<short, string>(ModelInfo.CutTypes);
                _selectedCutTypeId = ModelInfo.CutTypeId;
            }

            if (ModelInfo.Hardnesses?.AnyOpt() == true)
            {
                _harndesses = new SortedDictionary<short, string>(ModelInfo.Hardnesses);
                _selectedHardnessId = ModelInfo.HardnessId;
            }

            if (ModelInfo.MaterialSubGroups?.AnyOpt() == true)
            {
                _materialSubGroups = new SortedDictionary<short, string>(ModelInfo.MaterialSubGroups);
                _selectedMaterialSubGroupId = ModelInfo.MaterialSubGroupId;
            }

            if (ModelInfo.Applications?.AnyOpt() == true)
            {
                _applications = new SortedDictionary<short, string>(ModelInfo.Applications);
                _selectedApplicationId = ModelInfo.ApplicationId;
            }

            if (ModelInfo.ThreadTypes?.AnyOpt() == true)
            {
                _threadTypes = new SortedDictionary<short, string>(ModelInfo.ThreadTypes);
                _selectedThreadTypeId = ModelInfo.ThreadTypeId;
            }

            // All notifications are raised once, after every field has been updated, so bindings
            // never read a mix of old and new values.
            RefreshModelInput();
        }

        /// <summary>
        /// Only the two depth-of-cut ranges get UnitCaption from the base class; speed and feed
        /// keep the units the model gave them.
        /// </summary>
        private void UpdateFeedsAndSpeedsUnit()
        {
            AxialDepthOfCut.Units = UnitCaption;
            RadialDepthOfCut.Units = UnitCaption;
        }

        /// <summary>
        /// Unlike the partial and refresh variants, this asks the model to recalculate without
        /// first pushing the view model's current input.
        /// </summary>
        public void RecalculateFullAllFeedsSpeeds(object o, RoutedEventArgs args)
        {
            ModelInfo!.RecalculateFullFeedsSpeeds();
        }

        /// <summary>
        /// The optional arguments let the property setters call this directly, while the same
        /// signature still fits a routed event handler. It pushes input first, then asks for a
        /// partial recalculation.
        /// </summary>
        public void RecalculatePartialAllFeedsSpeeds(object o = null, RoutedEventArgs args = null)
        {
            UpdateModelInfoBasedOnUserInput();
            ModelInfo!.RecalculatePartialFeedsSpeeds();
        }

        /// <summary>
        /// Used by the five selection setters: it pushes all current input, then calls the model's
        /// refresh recalculation.
        /// </summary>
        public void RecalculateRefreshAllFeedsSpeeds(object obj, RoutedEventArgs args)
        {
            UpdateModelInfoBasedOnUserInput();
            ModelInfo!.RecalculateResfreshFeedsSpeeds();
        }

        /// <summary>
        /// The four range values and the cutting diameter are always copied. Each selected id is
        /// copied only when the model has the matching table, so an unused lookup keeps the model's
        /// id. The nullable numeric inputs are copied only when the model already holds a value, so
        /// an input the model lacks stays null instead of becoming 0.
        /// </summary>
        private void UpdateModelInfoBasedOnUserInput()
        {
            ModelInfo!.AxialDepthOfCut.Value = AxialDepthOfCut.Value;
            ModelInfo!.RadialDepthOfCut.Value = RadialDepthOfCut.Value;
            ModelInfo!.Speed.Value = Speed.Value;
            ModelInfo!.Feed.Value = Feed.Value;
            ModelInfo!.CuttingDiameter = CuttingDiameter;

            if (ModelInfo.CutTypes.AnyOpt())
                ModelInfo.CutTypeId = _selectedCutTypeId;

            if (ModelInfo.Hardnesses.AnyOpt())
                ModelInfo.HardnessId = _selectedHardnessId;

            if (ModelInfo.MaterialSubGroups.AnyOpt())
                ModelInfo.MaterialSubGroupId = _selectedMaterialSubGroupId;

            if (ModelInfo.Applications.AnyOpt())
                ModelInfo.ApplicationId = _selectedApplicationId;

            if (ModelInfo.ThreadTypes.AnyOpt())
                ModelInfo.ThreadTypeId = _selectedThreadTypeId;

            // Uses the backing field, which holds the same rounded value the WorkpieceDiameter
            // getter returns.
            if (ModelInfo.WorkpieceDiameter != null)
                ModelInfo.WorkpieceDiameter = _workpieceDiameter;
            
            if (ModelInfo.ThreadDiameter != null)
                ModelInfo.ThreadDiameter = ThreadDiameter;

            if (ModelInfo.ThreadPitch != null)
                ModelInfo.ThreadPitch = ThreadPitch;

            // NumberOfFlutes is a non-null short here, so the model gets a concrete count,
            // including 0 if the user enters it.
            if (ModelInfo.NumberOfFlutes != null)
                ModelInfo.NumberOfFlutes = NumberOfFlutes;
        }
    }
}

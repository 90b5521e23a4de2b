/*
 * Backs the edit-projection-length dialog for a tool assembly. It lists the assembly's tool items
 * by catalog number, loads the stored extension-length delta for the selected item, and exposes
 * projection and clamping lengths as two linked slider ranges. Initialize must run first: it
 * caches the assembly's items and extension infos, picks a unit and a starting item, and the
 * SelectedToolItemId setter then drives UpdateExtensionLengthData. For non-manual items,
 * projection plus clamping length stays equal to OalLength, so RefreshData recomputes whichever
 * side the user did not move. Ranges are built in metric, snapshotted, and converted in place when
 * Unit changes, and saving writes the projection value minus its default back through the tools
 * tree data provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Enumerations.Mcd;
using MiviNor.Client.Infrastructure.View_Models.Core;
using WelnoVan.Views;


namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class EditProjectionLengthViewModel : ActivityViewModel, IEditToolItemPropertyView
    {

        #region Class Variables
        /// <summary>
        /// Display unit. Initialize writes this field directly, bypassing the Unit setter and its
        /// range conversion.
        /// </summary>
        Units _unit;
        /// <summary>
        /// In non-manual mode, RefreshData keeps projection plus clamping equal to this length;
        /// manual mode sets it to zero.
        /// </summary>
        decimal _oaLength;
        NotificationMessageViewModel _message;
        private ToolAssemblyPageViewModel _assemblyModel;
        private IToolsTreeDataProvider _dataProvider;
        private ISliderRange _projectionLengthRange;
        private ISliderRange _clampingLengthRange;
        /// <summary>
        /// Metric snapshots of both ranges, taken after each load; UpdateParameters copies from
        /// them when the unit returns to Metric.
        /// </summary>
        private ISliderRange _projectionLengthRangeMetric;
        private ISliderRange _clampingLengthRangeMetric;
        /// <summary>
        /// Metric copy of StartPlValue, restored when switching back to metric.
        /// </summary>
        private decimal _startPlValueMetric;
        /// <summary>
        /// Info of the item whose data is loaded. It lags the selection until
        /// UpdateExtensionLengthData reassigns it, so the pending save at the start of that method
        /// targets the previous item.
        /// </summary>
        IToolItemInfo _toolItemInfo;
        decimal _projectionLengthDefault;
        private System.Windows.Input.ICommand _refreshCommand;
        private long _selectedToolItemId;
        /// <summary>
        /// Dropdown contents keyed by tool item id, rebuilt by UpdateCatalogNumbers whenever the
        /// filter changes.
        /// </summary>
        private Dictionary<long, string> _catalogNumbers;
        private string _catalogNumber;
        private string _pcsToMcsNote;
        /// <summary>
        /// PCS-to-MCS value taken from the extension info; SetPcsToMcsMessage converts it to inches
        /// for display when needed.
        /// </summary>
        private decimal? _pcsToMcsValue;
        /// <summary>
        /// Stored delta for the current item, fetched in metric.
        /// </summary>
        private decimal _projectionLengthdelta;
        private decimal? _fullGripLengthMetric;
        private decimal? _fullGripLengthInch;
        /// <summary>
        /// Projection value as last loaded or saved; _isUpdateRequired compares the slider against
        /// it.
        /// </summary>
        private decimal _startPlValue;
        private List<AssemblyToolItemViewModel> _assemblyItemList;
        private EditProjectLengthToolType _eplToolType;
        private bool _canFilterToolTypes;
        #endregion // Class Variables

        #region Properties

        /// <summary>
        /// Changing the unit converts both ranges in place via UpdateParameters before notifying,
        /// then persists the choice in the background. Assigning the current unit does nothing.
        /// </summary>
        public Units Unit
        {
            get { return _unit; }
            set
            {
                if (_unit == value)
                {
                    return;
                }
                else
                {
                    _unit = value;

                    UpdateParameters(_unit);

                    RaisePropertyChanged(nameof(Unit));
                    RaisePropertyChanged(() => ProjectionLengthRange);
                    RaisePropertyChanged(() => ClampingLengthRange);
                    ExecuteAsync(() =>
                    {
                        DataHelpers.SaveUnit(Unit);
                    }, null);
                }
            }
        }

        public bool IsValid
        {
            // Always reports valid, so the dialog never blocks on this check.
            get { return true; }
        }

        public Uri Image
        {
            get
            {
                // Manual-offset items show a different illustration; the view re-reads this when
                // Image is raised after a load.
                if (IsManualInputMode)
                    return new Uri(string.Format("pack://application:8/MiviNorClientImageResources;component/{0}", "EditProjectionLengthDialog_Offset.png"));
                else
                    return new Uri(string.Format("pack://application:8/MiviNorClientImageResources;component/{0}", "EditProjectionLengthDialog.png"));
            }
        }

        public string Title
        {
            get { return Resource.EditProjectionLength; }
        }

        public string IconResource
        {
            get { return "/MiviNorClientImageResources;component/EditProjectionLength.png"; }
        }

        /// <summary>
        /// Either range setter raises both properties, because the two sliders depend on each
        /// other.
        /// </summary>
        public ISliderRange ProjectionLengthRange
        {
            get
            {
                return _projectionLengthRange;
            }

            set
            {
                _projectionLengthRange = value;
                RaisePropertyChanged(() => ProjectionLengthRange);
                RaisePropertyChanged(() => ClampingLengthRange);
            }
        }

        public ISliderRange ClampingLengthRange
        {
            get
            {
                return _clampingLengthRange;
            }
            set
            {
                _clampingLengthRange = value;
                RaisePropertyChanged(() => ProjectionLengthRange);
                RaisePropertyChanged(() => ClampingLengthRange);
            }
        }

        public NotificationMessageViewModel Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
                // ShowMessages is derived from Message, so both are raised together.
                RaisePropertyChanged(() => ShowMessages);
            }
        }

        public string PcsToMcsNote
        {
            get { return _pcsToMcsNote; }
            set
            {
                _pcsToMcsNote = value;
                RaisePropertyChanged(() => PcsToMcsNote);
            }
        }

        public EditProjectLengthToolType EplToolType
        {
            get { return _eplToolType; }
            set
            {
                // SetProperty returns false for an unchanged value, so the analytics event, list
                // rebuild and selection check run only on real changes. The dropdown check is
                // posted to the dispatcher, so it runs after the current call returns and after
                // CatalogNumbers has been replaced.
                if (SetProperty(ref _eplToolType, value, () => EplToolType))
                {
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(_eplToolType == EditProjectLengthToolType.All ? AnalyticsActivityName.EditProjectLengthToolTypeAll
                        : AnalyticsActivityName.EditProjectLengthToolTypeMilling, AnalyticsActivityName.EditProjectionLength);

                    UpdateCatalogNumbers(_eplToolType);
                    GetDispatcherContext().BeginInvoke(new Action(UpdateSelectedItemInDropdownIfNeeded));
                }
            }
        }

        public bool CanFilterToolTypes
        {
            get { return _canFilterToolTypes; }
            set { SetProperty(ref _canFilterToolTypes, value, () => CanFilterToolTypes ); }
        }

        public bool ShowMessages
        {
            get { return Message != null; }
        }

        public bool IsManualInputMode
        {
            get;
            set;
        }

        public bool IsExtensionSupportedForSelectedItem
        {
            get;
            set;
        }

        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                // Created once, lazily. Its CanExecute mirrors _isUpdateRequired, so
                // RaiseCanExecuteChanged must be called after the slider values or StartPlValue
                // change.
                return _refreshCommand ?? (_refreshCommand = new Commands.SimpleCommand(executeAction: OnRefresh, canExecute: CanExecuteRefresh));
            }
        }

        public Dictionary<long, string> CatalogNumbers
        {
            get
            {
                return _catalogNumbers;
            }

            set
            {
                _catalogNumbers = value;
                RaisePropertyChanged(() => CatalogNumbers);
                // SelectedToolItemId is raised too, so the dropdown re-reads the selection against
                // the new list.
                RaisePropertyChanged(() => SelectedToolItemId);
            }
        }

        public KeyValuePair<long, string> SelectedToolItemKeyValuePair
        {
            get
            {
                // return selected toolitemId keyvalue pair
                return CatalogNumbers.FirstOrDefault(x => x.Key == SelectedToolItemId);
            }
            set
            {
                SelectedToolItemId = value.Key;
            }
        }

        public long SelectedToolItemId
        {
            get
            {
                return _selectedToolItemId;
            }
            set
            {
                // Only a different id triggers work. The assembly's selected node is moved first,
                // because UpdateExtensionLengthData reads the assembly's SelectedToolItem to find
                // what to load.
                if (value != _selectedToolItemId)
                {
                    _selectedToolItemId = value;
                    UpdateSelectedItemInToolAssembly(value);
                    UpdateExtensionLengthData();
                    RaisePropertyChanged(() => SelectedToolItemId);
                    RaisePropertyChanged(() => SelectedToolItemKeyValuePair);
                }
            }
        }

        public string CatalogNumber
        {
            get
            {
                return _catalogNumber;
            }
        }

        /// <summary>
        /// Rounded to the decimal places of the current Unit on every set, so the rounding depends
        /// on the unit at assignment time; OalLength and StartPlValue behave the same way.
        /// </summary>
        private decimal ProjectionLengthDefault
        {
            get
            {
                return _projectionLengthDefault;
            }
            set
            {
                _projectionLengthDefault = value.ToFixedNumberPlaces(Unit);
            }
        }

        private decimal OalLength
        {
            get
            {
                return _oaLength;
            }
            set
            {
                _oaLength = value.ToFixedNumberPlaces(Unit);
            }
        }

        private bool _isUpdateRequired
        {
            get
            {
                // True when a range exists and the slider differs from StartPlValue, e.g. a start
                // of 50 with the slider at 52. It guards SaveAndUpdate and enables Refresh.
                return ProjectionLengthRange != null && StartPlValue != ProjectionLengthRange.Value;
            }
        }

        private decimal StartPlValue
        {
            get
            {
                return _startPlValue;
            }
            set
            {
                _startPlValue = value.ToFixedNumberPlaces(Unit);
            }
        }

        private static ISession Session
        {
            get { return ApplicationObjectsProvider.Instance.Get<ISession>(); }
        }
        #endregion Properties

        #region Constructors
        public EditProjectionLengthViewModel(IContext context) : base(context)
        {
        }
        #endregion // Constructors

        #region Public Methods
        /// <summary>
        /// Must be called before the view uses the model. The data provider, assembly and item list
        /// are stored before UpdateCatalogNumbers and the SelectedToolItemId assignment, because
        /// both read them.
        /// </summary>
        public void Initialize(ToolAssemblyPageViewModel assemblyModel)
        {
            _dataProvider = Session.Info.User.DataProvider.ToolsTreeDataProvider;
            // Resetting to 0 makes the later SelectedToolItemId assignment count as a change and
            // load data, unless the chosen id is itself 0.
            _selectedToolItemId = default(long);
            ProjectionLengthRange = default(SliderRange);
            ClampingLengthRange = default(SliderRange);
            StartPlValue = 0.0m;
            _assemblyModel = assemblyModel;
            // A brand-level unit override wins over the user's base unit unless it is Units.None.
            _unit = Session == null ? default(Units) : ClientBranding.Instance.SelectedBrand.UnitOverride != Units.None ? ClientBranding.Instance.SelectedBrand.UnitOverride : Session.Info.User.Preferences.BaseUnit;
            _catalogNumber = assemblyModel.CatalogNumberHeader;
            _assemblyItemList = assemblyModel.AssemblyToolItems.OfType<AssemblyToolItemViewModel>().ToList();
            // Filtering is offered only when at least one item supports extension in non-manual
            // mode. The field below is set directly, which skips the EplToolType setter's
            // analytics and dispatcher work.
            CanFilterToolTypes = _assemblyModel.ExtensionInfos != null && _assemblyModel.ExtensionInfos.Any(x => x.Value.IsToolExtensionSupported && !x.Value.IsManualMode);
            _eplToolType = CanFilterToolTypes ? EditProjectLengthToolType.RotationOnly : EditProjectLengthToolType.All;

            UpdateCatalogNumbers(_eplToolType);
            // Prefers the assembly's current item when it supports extension in non-manual mode; a
            // null Value from the default pair marks a miss.
            if (_assemblyModel.ExtensionInfos?.FirstOrDefault(p => p.Key == _assemblyModel.SelectedToolItem?.Info.Id && p.Value.IsToolExtensionSupported && !p.Value.IsManualMode).Value != null)
            {
                SelectedToolItemId = _assemblyModel.SelectedToolItem.Info.Id;
            }
            else
            {
                // Otherwise takes the first supported non-manual item, using the default pair's
                // key 0 as "none", and falls back to the first supported item of any mode. First
                // throws if no item supports extension.
                SelectedToolItemId = _assemblyModel.ExtensionInfos.FirstOrDefault(x => x.Value.IsToolExtensionSupported && !x.Value.IsManualMode).Key != 0 ?
                    _assemblyModel.ExtensionInfos.FirstOrDefault(x => x.Value.IsToolExtensionSupported && !x.Value.IsManualMode).Key :
                _assemblyModel.ExtensionInfos.WhereOpt(p => p.Value.IsToolExtensionSupported).Select(p => p.Key).First();
            }
        }

        private void UpdateCatalogNumbers(EditProjectLengthToolType eplToolType)
        {
            // All lists every assembly item. Any other filter lists only supported, non-manual
            // extension items and looks up each catalog number with Single, which throws unless
            // exactly one assembly item has that id. ToDictionary throws on duplicate ids.
            if (eplToolType == EditProjectLengthToolType.All)
            {
                CatalogNumbers = _assemblyItemList.ToDictionary(p => p.ToolItem.Info.Id, p => p.CatalogNumber);
            }
            else
            {
                CatalogNumbers = _assemblyModel.ExtensionInfos.WhereOpt(x => x.Value.IsToolExtensionSupported && !x.Value.IsManualMode)
                    .ToDictionary<KeyValuePair<long, IToolExtensionInfo>, long, string>(p => p.Key, t => _assemblyItemList.Single(x => x.ToolItem.Info.Id == t.Key).CatalogNumber);
            }
        }

        private void UpdateSelectedItemInDropdownIfNeeded()
        {
            // Keeps the selection valid after the list shrinks; First throws if the list is empty.
            if (!CatalogNumbers.ContainsKey(SelectedToolItemId))
            {
                SelectedToolItemId = CatalogNumbers.First().Key;
            }
        }

        public void UpdateExtensionDataOnAssemblySelectedItemChange()
        {
            // Called when the selection changes in the assembly. Under RotationOnly, an item with
            // no extension entry (default key 0) or in manual mode is absent from the dropdown, so
            // the filter widens to All before the item is selected.
            if (EplToolType == EditProjectLengthToolType.RotationOnly)
            {
                var toolItem = _assemblyModel.ExtensionInfos.FirstOrDefault(p => p.Key == _assemblyModel.SelectedToolItem.Info.Id);

                if (toolItem.Key == 0 || toolItem.Value.IsManualMode)
                {
                    EplToolType = EditProjectLengthToolType.All;
                }
            }

            SelectedToolItemId = _assemblyModel.SelectedToolItem.Info.Id;
        }

        public void RefreshData(object obj, RoutedEventArgs args)
        {
            // Recomputes the side the user did not edit so that projection plus clamping stays
            // equal to OalLength. For example, with OalLength 100, moving projection to 40 gives
            // clamping 60, and moving clamping to 70 gives projection 30. Manual mode has no
            // clamping side and is skipped.
            if (!IsManualInputMode)
            {
                if (ProjectionLengthRange == null || ClampingLengthRange == null)
                {
                    return;
                }

                if (ProjectionLengthRange.ValueChanged)
                {
                    ClampingLengthRange.Value = (OalLength - ProjectionLengthRange.Value);
                }
                else
                {
                    ProjectionLengthRange.Value = (OalLength - ClampingLengthRange.Value);
                }

                // The flags are cleared so the next user edit is detected afresh.
                ProjectionLengthRange.ValueChanged = false;
                ClampingLengthRange.ValueChanged = false;
                ((Commands.SimpleCommand)RefreshCommand).RaiseCanExecuteChanged();
                ShowWarningMessages();
                RaisePropertyChanged(() => ShowMessages);
            }
        }

        public void ManualOffsetChanged()
        {
            ((Commands.SimpleCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        public void OnOk()
        {
            SaveAndUpdate(false);
        }

        public async Task SaveAndUpdate(bool openViewer)
        {
            // Returns at once when nothing changed. Otherwise the save runs on a background task
            // stored in ExecuteAsyncTask, and failures go to the exception reporter instead of
            // being rethrown.
            if (!_isUpdateRequired)
            {
                return;
            }

            try
            {
                // Captured before the task starts, so a later selection change does not redirect
                // this save to another item.
                IToolItemInfo toolItemInfo = _toolItemInfo;
                Task aTask = Task.Factory.StartNew(() =>
                {
                    // Setting StartPlValue to the slider value makes _isUpdateRequired false, and
                    // the final RaiseCanExecuteChanged passes that on to the Refresh button.
                    StartPlValue = ProjectionLengthRange.Value;
                    _startPlValueMetric = Unit == Units.Metric ? StartPlValue : StartPlValue.MultiplyUnitChangeFactor(Units.Metric);
                    // The saved delta is value minus default in the current unit, e.g. default 50
                    // and value 55 save 5. The same offset shifts the PCS-to-MCS note.
                    decimal diff = ProjectionLengthRange.Value - ProjectionLengthRange.Default;
                    SetPcsToMcsMessage(_pcsToMcsValue, diff);
                    _dataProvider.SetToolItemExtensionLengthDelta(toolItemInfo, diff, Unit);
                    _assemblyModel.UpdateGraphicsViewModel(openViewer);
                    ((Commands.SimpleCommand)RefreshCommand).RaiseCanExecuteChanged();
                });
                ExecuteAsyncTask = aTask;

                await aTask;
            }
            catch (Exception ex)
            {
                var reporter = ApplicationObjectsProvider.Instance.Get<IExceptionReporter>();
                reporter.ReportException(ex);
            }
        }

        public void OnClose()
        {
        }

        public void OnCancel()
        {
        }

        public void OnDefault()
        {
            // Resets both sliders to their defaults for supported items; warnings are re-evaluated
            // only outside manual mode.
            if (IsExtensionSupportedForSelectedItem)
            {
                ProjectionLengthRange.Value = ProjectionLengthRange.Default;
                ClampingLengthRange.Value = ClampingLengthRange?.Default ?? default(decimal);
                if (!IsManualInputMode)
                {
                    ShowWarningMessages();
                    RaisePropertyChanged(() => ShowMessages);
                }
            }
        }

        private void UpdateSelectedItemInToolAssembly(long itemId)
        {
            // Moves the assembly's selected node to the item with the given id; First throws if
            // none matches.
            var toolItem = _assemblyItemList.First(p => p != null && p.AssemblyToolItemId == itemId);
            _assemblyModel.SelectedNode = toolItem;
        }
        #endregion // Public Methods

        #region Private Methods

        private void UpdateExtensionLengthData()
        {
            // First saves any pending edit. At this point _toolItemInfo and the ranges still
            // belong to the previously shown item, so the save targets that item. The method then
            // switches to the new assembly selection and, for supported items, fetches the stored
            // delta asynchronously and rebuilds the ranges in the callback.
            SaveAndUpdate(false);
            _toolItemInfo = _assemblyModel.SelectedToolItem?.Info;
            var extensionInfo = _assemblyModel?.ExtensionInfos.FirstOrDefault(p => p.Key == _toolItemInfo.Id).Value;

            // Unsupported or missing extension info shows a fixed notice and disables editing; the
            // previous ranges are left as they were.
            if (!(extensionInfo?.IsToolExtensionSupported ?? false))
            {
                Message = new NotificationMessageViewModel(
                        message: "Editing projection length is not supported for selected tool item",
                        symbol: MessageBoxImage.Exclamation,
                        supportType: NotificationMessageViewModel.SupportTypeToShow.None);

                IsExtensionSupportedForSelectedItem = false;
            }
            else
            {
                Message = null;
                IsExtensionSupportedForSelectedItem = true;
                IsManualInputMode = extensionInfo.IsManualMode;
                ProjectionLengthDefault = extensionInfo.ProjectionLengthDefault ?? default(decimal);
                // Busy stays set until the dispatcher callback at the end of the load.
                IsBusy = true;

                // The delta is fetched in metric, so every range below is built in metric and
                // converted afterwards if the display unit is inches.
                this.ExecuteAsync<decimal>(
                   CancellationToken.None,
                   () => _dataProvider.GetToolItemExtensionLengthDelta(_toolItemInfo, Units.Metric),

                      (tok, result) =>
                      {
                          _projectionLengthdelta = result;
                          // The start value is the catalog default plus the stored delta, e.g. 50
                          // + 5 = 55.
                          StartPlValue = ProjectionLengthDefault + _projectionLengthdelta;
                          _startPlValueMetric = StartPlValue;

                          // Manual-offset items get only a projection value and default, an empty
                          // clamping range, no OalLength or grip length, and a PCS-to-MCS note
                          // shifted by the delta.
                          if (extensionInfo.IsManualMode)
                          {
                              ProjectionLengthRange = new SliderRange(Units.Metric)
                              {
                                  Default = ProjectionLengthDefault,
                                  Value = ProjectionLengthDefault + _projectionLengthdelta,
                              };

                              ClampingLengthRange = new SliderRange(Units.Metric);

                              Message = null;
                              OalLength = 0.0m;
                              _fullGripLengthMetric = null;
                              _fullGripLengthInch = null;
                              _pcsToMcsValue = extensionInfo.PcsToMcs;
                              SetPcsToMcsMessage(extensionInfo.PcsToMcs, _projectionLengthdelta);
                              ShowManualOffsetWarningMessages();
                          }
                          else
                          {
                              // OalLength is extensionInfo.Oal minus extensionInfo.PL; RefreshData
                              // preserves this sum.
                              OalLength = (extensionInfo.Oal ?? default(decimal)) - (extensionInfo.PL ?? default(decimal));
                              _fullGripLengthMetric = extensionInfo.FullGripClampingLength;
                              _fullGripLengthInch = _fullGripLengthMetric?.MultiplyUnitChangeFactor(Units.Inch);
                              // Clamping starts at its default minus the delta, because
                              // lengthening the projection shortens the clamped part by the same
                              // amount.
                              ClampingLengthRange = new SliderRange(Units.Metric)
                              {
                                  Default = extensionInfo.ClampingLengthDefault ?? default(decimal),
                                  Maximum = extensionInfo.ClampingLengthMax ?? default(decimal),
                                  Minimum = extensionInfo.ClampingLengthMin ?? default(decimal),
                                  FullGripClampingLength = extensionInfo.FullGripClampingLength,
                                  Value = (extensionInfo.ClampingLengthDefault ?? default(decimal)) - _projectionLengthdelta,
                                  TitleText = Resource.ClampingLength,
                                  ShowEditBoxUnderSlider = true,
                                  UpdateValueOnPropertyChange = true,
                              };

                              // Projection bounds mirror the clamping bounds: e.g. OalLength 100
                              // with clamping 20..60 gives projection 40..80.
                              ProjectionLengthRange = new SliderRange(Units.Metric)
                              {
                                  Default = ProjectionLengthDefault,
                                  Maximum = OalLength - ClampingLengthRange.Minimum,
                                  Minimum = OalLength - ClampingLengthRange.Maximum,
                                  Value = ProjectionLengthDefault + _projectionLengthdelta,
                                  TitleText = Resource.ProjectionLength,
                                  ShowEditBoxUnderSlider = true,
                                  UpdateValueOnPropertyChange = true,
                              };

                              // The initializers set Value, so the change flags are cleared to
                              // keep RefreshData from treating the load as a user edit.
                              ClampingLengthRange.ValueChanged = false;
                              ProjectionLengthRange.ValueChanged = false;

                              PcsToMcsNote = null;

                              ShowWarningMessages();
                          }
                          // Metric snapshots taken after either branch let UpdateParameters
                          // restore exact metric numbers later.
                          _projectionLengthRangeMetric = ProjectionLengthRange.CopyPropertiesTo(new SliderRange(Units.Metric));
                          _clampingLengthRangeMetric = ClampingLengthRange.CopyPropertiesTo(new SliderRange(Units.Metric));

                          if (_unit == Units.Inch)
                          {
                              // Converts to inches without resetting the values to defaults, so
                              // the loaded delta is kept.
                              UpdateParameters(_unit, changeDefaults: false);
                          }

                          // The busy flag is cleared and the dependent properties are raised
                          // through a call posted to the dispatcher.
                          GetDispatcherContext().BeginInvoke(new Action(() =>
                          {
                              IsBusy = false;

                              RaisePropertyChanged(() => IsManualInputMode);
                              RaisePropertyChanged(() => Image);
                              RaisePropertyChanged(() => ShowMessages);
                              RaisePropertyChanged(() => IsExtensionSupportedForSelectedItem);
                          }));
                      });
            }
            // These run right away, before the asynchronous load finishes; the callback raises
            // them again.
            RaisePropertyChanged(() => ShowMessages);
            RaisePropertyChanged(() => IsExtensionSupportedForSelectedItem);
        }

        void OnRefresh(object action)
        {
            SaveAndUpdate(true);
        }

        private bool CanExecuteRefresh(object action)
        {
            return _isUpdateRequired;
        }

        private void SetPcsToMcsMessage(decimal? value, decimal offset)
        {
            // Converts the PCS-to-MCS value to inches when the unit is not metric, then subtracts
            // the offset and formats it; e.g. 120 with offset 5 gives 115. A null value clears the
            // note.
            decimal? currentValue = value.HasValue ? ((Unit == Units.Metric) ? value.Value : value.Value.MultiplyUnitChangeFactor(Units.Inch)) : (decimal?)null;

            PcsToMcsNote = currentValue.HasValue ? string.Format(Resource.PcsToMcsNote, (currentValue.Value - offset).ToStringTrimmed()) : null;
        }


        private void ShowWarningMessages()
        {
            // Builds one combined message. An out-of-range projection adds two lines. Grip checks
            // run only when a full-grip length exists and use the value for the current unit: a
            // clamping length below the minimum gets the out-of-grip warning after an extra line
            // break, otherwise one below full grip gets the info note. With no lines, Message is
            // cleared.
            List<string> messages = new List<string>();
            if (ProjectionLengthRange.Value < ProjectionLengthRange.Minimum || ProjectionLengthRange.Value > ProjectionLengthRange.Maximum)
            {
                messages.Add(string.Format(Resource.OutOfMinMaxRangeFeedsAndSpeedsValue, Resource.ProjectionLength));
                messages.Add(string.Format(Resource.OutOfMinMaxRangeFeedsAndSpeedsValue, Resource.ClampingLength));
            }

            if (_fullGripLengthMetric != null)
            {
                decimal fullGripLength = Unit == Units.Metric ? _fullGripLengthMetric.Value : _fullGripLengthInch.Value;

                if (ClampingLengthRange.Value < ClampingLengthRange.Minimum)
                {
                    messages.Add("\n");
                    messages.Add(Resource.ClampingOutOfGripLengthWarning);
                }
                else if (ClampingLengthRange.Value < fullGripLength)
                {
                    messages.Add(Resource.ClampingGripLengthInfoMessage);
                }
            }

            if (messages.Count > 0)
            {
                Message = new NotificationMessageViewModel(string.Join("\n", messages), MessageBoxImage.Exclamation, NotificationMessageViewModel.SupportTypeToShow.None);
            }
            else
            {
                Message = null;
            };
        }

        /// <summary>
        /// Manual Offset Values messages
        /// </summary>
        private void ShowManualOffsetWarningMessages()
        {
            List<string> messages = new List<string>()
            {
                Resource.EditProjectionManualOffsetWarning,
            };

            // The PCS-to-MCS footer is added after an empty line, and only when a note is shown.
            if (!PcsToMcsNote.IsNullOrEmpty())
            {
                messages.Add("");
                messages.Add(Resource.PcsToMcsFooterNote);
            }

            Message = new NotificationMessageViewModel(string.Join("\n", messages), MessageBoxImage.Exclamation, NotificationMessageViewModel.SupportTypeToShow.None);
        }

        /// <summary>
        /// Convert parameters from millimeters to inches and backwards
        /// </summary>
        private void UpdateParameters(Units newUnits, bool changeDefaults = true)
        {
            // Switching to metric restores the snapshots instead of reconverting. It resets both
            // values to the metric defaults, discarding unsaved edits, and StartPlValue returns to
            // its metric copy.
            if (newUnits == Units.Metric)
            {
                ProjectionLengthRange.Default = _projectionLengthRangeMetric.Default;
                ProjectionLengthRange.Maximum = _projectionLengthRangeMetric.Maximum;
                ProjectionLengthRange.Minimum = _projectionLengthRangeMetric.Minimum;
                ProjectionLengthRange.Value = _projectionLengthRangeMetric.Default;
                ClampingLengthRange.Default = _clampingLengthRangeMetric.Default;
                ClampingLengthRange.Maximum = _clampingLengthRangeMetric.Maximum;
                ClampingLengthRange.Minimum = _clampingLengthRangeMetric.Minimum;
                ClampingLengthRange.Value = _clampingLengthRangeMetric.Default;
                ClampingLengthRange.FullGripClampingLength = _clampingLengthRangeMetric.FullGripClampingLength;
                StartPlValue = _startPlValueMetric;
                SetPcsToMcsMessage(_pcsToMcsValue, decimal.Zero);
            }
            else
            {
                // For inches, the values are first reset to defaults unless changeDefaults is
                // false, as after a load. Then the ranges and StartPlValue are converted in place.
                if (changeDefaults)
                {
                    ProjectionLengthRange.Value = ProjectionLengthRange.Default;
                    ClampingLengthRange.Value = ClampingLengthRange.Default;
                }
                ProjectionLengthRange.MultiplyUnitChangeFactor(newUnits);
                ClampingLengthRange.MultiplyUnitChangeFactor(newUnits);
                StartPlValue = StartPlValue.MultiplyUnitChangeFactor(newUnits);
                SetPcsToMcsMessage(_pcsToMcsValue, decimal.Zero);

            }

            ProjectionLengthRange.Unit = newUnits;
            ClampingLengthRange.Unit = newUnits;
            // OalLength is converted in both directions, so RefreshData works in the same unit as
            // the sliders.
            OalLength = OalLength.MultiplyUnitChangeFactor(newUnits);

            // Raise PropertyChanged evens for get properties
            ProjectionLengthRange.RaisePropertiesEvents();
            ClampingLengthRange.RaisePropertiesEvents();
            // Range and grip warnings are skipped in manual mode, which keeps its manual-offset
            // message.
            if (!IsManualInputMode)
            {
                ShowWarningMessages();
                RaisePropertyChanged(() => ShowMessages);
            }
        }

        #endregion // Private Methods
    }
}

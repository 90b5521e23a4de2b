/*
 * Collects the input values for an adapter ranking search on one tool assembly and hands them to
 * that assembly. Initialize supplies the assembly and a source-info object. Property groups then
 * load from the features tree data provider through UpdateData, a unit change or an operation
 * change, and any values already entered are sent along so they carry over. The groups become view
 * models whose change events are wired back here, and values can also be applied from a settings
 * file by matching property captions. The Continue command is enabled while every mandatory used
 * property is valid, and it passes the extracted values to the assembly's adapter advisor search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.View_Models.Items {
    /// <summary>
    /// Reports through SupportsOwnBusyIndicator that it shows no busy indicator of its own; loading
    /// text goes through WaitMessage and the message passed to ExecuteAsync.
    /// </summary>
    public class AdapterAdvisorViewModel : ActivityViewModel, ISupportsDataUpdate
    {
        #region Member Variables 

        private Units _unit;
        private bool _isPropertiesAvailable;
        private IList<MachiningFeatureGroupOfPropertiesViewModel> _propertyGroups;
        private IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroup> _selectedGroup;
        private NotificationMessageViewModel _notification;
        private ICommand _continueCommand;
        private IAdapterAdvisorPropertiesSourceInfo _adapterAdvisorPropertiesSourceInfo;
        private IToolAssembly _assembly;
        /// <summary>
        /// Key of the last operation seen on the UsedOperations property. GroupPropertyChanged
        /// compares against it so that re-reporting the same operation does not trigger a reload,
        /// and FetchPropertyGroups reapplies it to the rebuilt groups.
        /// </summary>
        private string _prevOperationValue;
        /// <summary>
        /// Object id of the assembly root item that the current groups were fetched for; when the
        /// id differs, FetchPropertyGroups reloads even without forceUpdate.
        /// </summary>
        private long _prevObjectId;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the assembly given to Initialize, or null before Initialize has run.
        /// </summary>
        public IToolAssembly __assembly
        {
            get { return _assembly;}
        }
        public Units Unit
        {
            get { return _unit; }
            // The unit is saved and the groups are refetched only on a real change. The refetch
            // runs in the background with forceUpdate, so the groups are rebuilt in the new unit
            // even for the same assembly.
            set 
            {
                if (_unit != value)
                {
                    _unit = value;                    
                    DataHelpers.SaveUnit(_unit);
                    FetchPropertyGroupsAsync();
                    RaisePropertyChanged(() => Unit);
                }
            }
        }
        public IList<MachiningFeatureGroupOfPropertiesViewModel> PropertyGroups { get { return _propertyGroups; } }
        public IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroup> SelectedGroup 
        { 
            get { return _selectedGroup; } 
            // Null and the already selected instance are ignored. The previous group is deselected
            // here, and the new group is only marked selected the next time the ActiveProperty
            // getter runs, which the raised notification prompts.
            set
            {
                if (!ReferenceEquals(_selectedGroup, value) && value != null)
                {
                    if (_selectedGroup != null)
                    {
                        _selectedGroup.IsSelected = false;
                    }
                    _selectedGroup = value;
                    RaisePropertyChanged(()=>ActiveProperty);
                    RaisePropertyChanged(() => HasActiveProperty);
                }
            }
        }
        public IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> ActiveProperty
        {
            // The getter has a side effect: it marks the selected group as selected. For an
            // enum-value property it descends to the deepest selected child. Example: enum A
            // selects enum B, and B selects numeric C, so C is returned; if B has no selection, B
            // is returned.
            get
            {
                if (_selectedGroup != null)
                {
                    if (!_selectedGroup.IsSelected)
                    {
                        _selectedGroup.IsSelected = true;
                    }
                    if (!(_selectedGroup.SelectedProperty is MachiningFeatureEnumValuePropertyViewModel))
                    {
                        return _selectedGroup.SelectedProperty;
                    }
                    return GetSelectedChildProperty(_selectedGroup.SelectedProperty as MachiningFeatureEnumValuePropertyViewModel);
                }
                return null;
            }
        }
        public bool IsPropertiesAvailable
        {
            get { return _isPropertiesAvailable; }
            // Setting false also replaces Notification with an error message. Setting true leaves
            // any existing notification as it is.
            set
            {
                if (!value)
                {
                    Notification = new NotificationMessageViewModel(Resource.UnableToRetrieveRankingInputParameters,
                        MessageBoxImage.Error, NotificationMessageViewModel.SupportTypeToShow.None);
                }
                SetProperty(ref _isPropertiesAvailable, value, () => IsPropertiesAvailable);
            }

        }
        public NotificationMessageViewModel Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value, () => Notification); }
        }
        public ICommand ContinueCommand
        {
            // Created once on first access. Its can-execute check reads IsValid, so
            // RefreshDefaultBindings raising ContinueCommand lets the view re-query it.
            get { return _continueCommand ?? (_continueCommand = new SimpleCommand(OnContinue, CanContinue)); }
        }
        public bool HasActiveProperty { get { return ActiveProperty != null; } }

        public bool SupportsOwnBusyIndicator
        {
            get { return false; }
        }

        public bool IsValid
        {
            get
            {
                // No groups means invalid. Otherwise only properties that are both used and
                // mandatory count, so an unused mandatory property does not block Continue, and
                // having no used mandatory properties at all gives true.
                if (_propertyGroups == null || !_propertyGroups.Any())
                {
                    return false;
                }
                // consolidate validators from all properties
                var records = GetUsedProperties();
                return records.Where(r => r.IsMandatory).All(q => q.IsValid);
            }
        }

        #endregion

        #region Constructors

        public AdapterAdvisorViewModel(IContext context)
            : base(context)
        {
            // Without a session the unit is Metric. Otherwise the selected brand's unit override
            // applies, unless it is ApplicationDefault, in which case the user's base unit
            // preference applies.
            _unit = GetSession() == null
                ? Units.Metric
                :
                   (ClientBranding.Instance.SelectedBrand.UnitOverride != Units.ApplicationDefault ?
                        ClientBranding.Instance.SelectedBrand.UnitOverride : GetUser().Preferences.BaseUnit);
                    
            // Starts empty rather than null, so IsValid and the AnyOpt check in
            // FetchPropertyGroups work before the first fetch.
            _propertyGroups = new List<MachiningFeatureGroupOfPropertiesViewModel>(); 
        }
        /// <summary>
        /// Must run before UpdateData, a unit change or Continue, because FetchPropertyGroups and
        /// OnContinue dereference both values.
        /// </summary>
        public void Initialize(IToolAssembly assembly, IAdapterAdvisorPropertiesSourceInfo adapterAdvisorPropertiesSourceInfo)
        {
            _assembly = assembly;
            _adapterAdvisorPropertiesSourceInfo = adapterAdvisorPropertiesSourceInfo;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Fetches synchronously and without force, so groups load only when none exist yet or the
        /// assembly root id has changed. It always returns true with no message, and the
        /// cancellation source is not consulted.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            FetchPropertyGroups();
            messageViewModel = null;
            return true;
        }
        /// <summary>
        /// Nothing happens when the file is missing or yields no settings. Values are matched
        /// against the groups already loaded, so a fetch must have run first.
        /// </summary>
        public void AutoSetPropertyValuesFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return;
            var parameters = MachiningFeaturesHelper.LoadFeatureSettings(fileName);
            if ((parameters == null) || !parameters.Any()) return;
            SetDefaultParameters(parameters);
            RefreshDefaultBindings();
        }

        #endregion

        #region Overriden Activity/ActivityViewModel methods

        /// <summary>
        /// Only sets the wait text; the property groups are loaded through UpdateData.
        /// </summary>
        public override void Enter(object obj)
        {
            WaitMessage = Resource.LoadingRankingProperties;
        }
        public override void Leave()
        {

        }
        #endregion

        #region Private methods
        /// <summary>
        /// NeedsRefresh from a group passes false, because the list instance itself has not changed
        /// and only the dependent bindings need refreshing.
        /// </summary>
        private void RefreshDefaultBindings(bool refreshPropertyGroups = true)
        {
            if (refreshPropertyGroups)
            {
                RaisePropertyChanged(() => PropertyGroups);
            }
            RaisePropertyChanged(() => SelectedGroup);
            RaisePropertyChanged(() => HasActiveProperty);
            RaisePropertyChanged(() => ActiveProperty);
            RaisePropertyChanged(() => IsValid);
            RaisePropertyChanged(() => ContinueCommand);
        }
        private void SetDefaultParameters(Dictionary<string, string> parameters)
        {
            // Starts from the top-level properties of every group; the children of enum properties
            // are reached through the recursion in TraverseAndUpdatePropertyValues.
            var propertiesView = _propertyGroups.SelectMany(p => p.FeatureProperties);
            TraverseAndUpdatePropertyValues(propertiesView, parameters);

        }

        /// <summary>
        /// Each property is matched to a settings entry by its caption, and a match marks it used.
        /// Properties without an entry keep their current value and used flag.
        /// </summary>
        public void TraverseAndUpdatePropertyValues(IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> properties, Dictionary<string, string> parameters)
        {
            foreach (IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property in properties)
            {
                var caption = property.Caption;
                if (property is MachiningFeatureNumericPropertyViewModel)
                {
                    if (parameters.ContainsKey(property.Caption))
                    {
                        var numericPropVm = property as MachiningFeatureNumericPropertyViewModel;
                        // The file value is converted to a culture-dependent decimal string before
                        // it is assigned. Tolerances are stored under separate keys and are read
                        // afterwards.
                        numericPropVm.StringValue = parameters[caption].ToCultureDependentDecimalString();
                        property.IsUsed = true;
                        UpdateToleranceInformationForProperties(numericPropVm, parameters);
                    }
                }
                else if (property is MachiningFeatureMultiValuePropertyViewModel)
                {
                    if (parameters.ContainsKey(property.Caption))
                    {
                        property.IsUsed = true;
                        var mpropVm = property as MachiningFeatureMultiValuePropertyViewModel;
                        if (mpropVm.Values.Any())
                        {
                            // The key comparison ignores case and runs after the value is
                            // unescaped with FromSafeParameterString. With no matching key the
                            // first value is selected. If the property has no values, it is still
                            // marked used but its selection is unchanged.
                            string paramVal = parameters[property.Caption].FromSafeParameterString();
                            var selectedValue = mpropVm.Values.FirstOrDefault(p => p.Key.ToString().Equals(paramVal, StringComparison.OrdinalIgnoreCase));
                            mpropVm.SelectedValue = selectedValue ?? mpropVm.Values.First();
                        }
                    }
                }
                else if (property is MachiningFeatureEnumValuePropertyViewModel)
                {
                    if (parameters.ContainsKey(caption))
                    {
                        property.IsUsed = true;
                        if (!parameters.ContainsKey(caption)) return;
                        var stringKey = string.Empty;
                        var epropVm = property as MachiningFeatureEnumValuePropertyViewModel;
                        // Only the first value with a matching key is selected. Child properties
                        // are filled in recursively, one at a time, only when a match was found,
                        // so an unknown value leaves both the selection and the children
                        // untouched.
                        foreach (var item in epropVm.Values)
                        {
                            var paramVal = parameters[caption].FromSafeParameterString();
                            if (string.Equals(item.Key.ToString(), paramVal, StringComparison.OrdinalIgnoreCase))
                            {
                                stringKey = item.Key.ToString();
                                epropVm.SelectedValue = item;
                                break;
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(stringKey))
                        {
                            foreach (IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> eprop in epropVm.Properties)
                            {
                                TraverseAndUpdatePropertyValues(new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> { eprop }, parameters);
                            }
                        }

                    }
                }
                else if (property is MachiningFeatureMultiSelectValuePropertyViewModel)
                {
                    if (parameters.ContainsKey(caption))
                    {
                        property.IsUsed = true;
                        if (!parameters.ContainsKey(caption)) return;
                        // The entry is split as CSV into keys, and every selectable value is
                        // cleared first. As a result, values that are absent from the file end up
                        // deselected instead of keeping an earlier selection.
                        var selectedValues = parameters[caption].SplitCsv(false, true);
                        var mselectprop = property as MachiningFeatureMultiSelectValuePropertyViewModel;

                        //deselect all properties
                        mselectprop.SelectableValues.ForEach(p => p.IsSelected = false);
                        mselectprop.SelectableValues.Where(p => selectedValues.Contains(p.ObjectData.Key)).ForEach(p =>
                        {
                            // Both the view-model flag and the underlying data object's flag are
                            // set, because the deselection above only cleared the view-model flag.
                            p.IsSelected = true;
                            p.ObjectData.IsSelected = true;
                        });
                    }
                }
            }
        }

        private void UpdateToleranceInformationForProperties(MachiningFeatureNumericPropertyViewModel prop,
            Dictionary<string, string> parameters)
        {
            var allToleranceCodes = RuleEngineUtil.ListFeaturePropertyToleranceCodeToInternalTagMap();
            var tolUpperCode = FeaturePropertyToleranceCode.Upper;
            var tolLowerCode = FeaturePropertyToleranceCode.Lower;
            // Tolerance entries are named as the property's display symbol followed by the
            // internal tag mapped from the Upper or Lower tolerance code. A missing entry leaves
            // that tolerance unchanged.
            var upperTolParamName =
                  $"{prop.Property.DisplaySymbol}{allToleranceCodes[tolUpperCode]}";

            var lowerTolParamName =
                $"{prop.Property.DisplaySymbol}{allToleranceCodes[tolLowerCode]}";
            if (parameters.ContainsKey(upperTolParamName))
            {
                prop.HighToleranceStringValue = parameters[upperTolParamName].ToCultureDependentDecimalString();
            }
            if (parameters.ContainsKey(lowerTolParamName))
            {
                prop.LowToleranceStringValue = parameters[lowerTolParamName].ToCultureDependentDecimalString();
            }
        }

        private void UpdateFeatureGroups()
        {
            foreach (var group in _propertyGroups)
            {
                // Unsubscribing first keeps repeated calls on the same group instance from
                // registering the handler twice.
                group.PropertyChanged -= GroupPropertyChanged;
                group.PropertyChanged += GroupPropertyChanged;
            }
            RefreshDefaultBindings();
        }
        private void GroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DropDownSelectedValue") // Operation changed...
            {                
                var group = sender as IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroup>;
                // A reload happens only when the group's selected property is UsedOperations and
                // its key differs from the last one seen. This stops the reload's own reselection
                // from triggering another reload for the same value.
                if ((group?.SelectedProperty != null) && (group.SelectedProperty.Property.PropertyId == (int)PropId.UsedOperations))
                {
                    // The UsedOperations property is read as a multi-value property whose selected
                    // key is a string.
                    var val = (string)((MachiningFeatureMultiValuePropertyViewModel)group.SelectedProperty).SelectedValue.Key;
                    if (_prevOperationValue != val)
                    {
                        _prevOperationValue = val;
                        FetchPropertyGroupsAsync();
                    }
                }
            }
            else if (e.PropertyName == "NeedsRefresh")
            {
                RefreshDefaultBindings(false);
            }            
        }
        private void FetchPropertyGroupsAsync()
        {
            var dispatcherContext = Get<IDispatcherContext>();
            // Runs a forced FetchPropertyGroups in the background with the loading message. The
            // completion callback is empty, because all state updates and notifications happen
            // inside the fetch itself.
            ExecuteAsync(new CancellationToken(),
                ()=>
                {
                    FetchPropertyGroups(true);
                    return true;
                },
                (tok, result) => { }, Resource.LoadingRankingProperties);
        }
        private void FetchPropertyGroups(bool forceUpdate = false)
        {
            var assemblyId = _assembly.ToolTreeRootItem.Info.ObjectId;
            // Reloads when there are no groups yet, when the assembly root id has changed, or when
            // forced, for example by a unit or operation change.
            if ( (!_propertyGroups.AnyOpt() || (_prevObjectId != assemblyId)) || forceUpdate)
            {
                _prevObjectId = assemblyId;
                var propIdsToValuesMap = new Dictionary<string, string>();
                // Current values are gathered only once the source info holds groups, so the first
                // load sends an empty map. ExtractPropertyValuesFromGroups reads the current view
                // models, so values already entered are passed to the provider.
                if (_adapterAdvisorPropertiesSourceInfo.Groups.AnyOpt())
                {
                    propIdsToValuesMap = ExtractPropertyValuesFromGroups();
                }
                var featureGroups = GetProvider<IFeaturesTreeDataProvider>().GetFeaturePropertyGroupsForAdapterAdvisor(
                        GetUserPreferences().BaseUnit, assemblyId, propIdsToValuesMap);
                // Groups without any feature properties are dropped before they are stored in the
                // source info.
                var adapterAdvisorPropertyGroups =
                    featureGroups.Cast<IMachiningFeaturePropertyGroupOfProperties>().Where(p => p.FeatureProperties.AnyOpt()).ToList();
                _adapterAdvisorPropertiesSourceInfo.Groups = adapterAdvisorPropertyGroups; // assuming everything was initilized/retrieved Appropriately, otherwise we have something amiss in software.
                // In each group, every value of the AllowableConnectionType property is marked
                // selected, but only when that property is a multi-value extension.
                adapterAdvisorPropertyGroups.Select(machiningFeaturePropertyGroupOfPropertiese => machiningFeaturePropertyGroupOfPropertiese.FeatureProperties.FirstOrDefault(x => x.PropertyId == (int)PropId.AllowableConnectionType))
                    .OfType<IMachiningFeatureMultiValuePropertyExt>().SelectMany(multiValuePropertyExt => multiValuePropertyExt.Values).ForEach(v => v.IsSelected = true);
                // The view models are rebuilt from the stored groups in the current Unit, which
                // replaces the previous list and its event subscriptions.
                _propertyGroups = MachiningFeaturesHelper.ToPropertiesViewModel(_adapterAdvisorPropertiesSourceInfo.Groups, Unit);
                if (_propertyGroups.Any())
                {
                    // Only the first group is searched for the UsedOperations property.
                    var osOperationProperty =
                        _propertyGroups.FirstOrDefault()
                            .FeatureProperties.Where(q => q is MachiningFeatureMultiValuePropertyViewModel)
                            .Cast<MachiningFeatureMultiValuePropertyViewModel>()
                            .FirstOrDefault(q => q != null && q.Property.PropertyId == (int)PropId.UsedOperations);
                    // A remembered operation is reapplied, and the selection becomes null if no
                    // value has that key. With nothing remembered, the provider's default
                    // selection is recorded instead.
                    if (!string.IsNullOrEmpty(_prevOperationValue) && osOperationProperty!= null)
                    {
                        osOperationProperty.SelectedValue = osOperationProperty.Values.FirstOrDefault(p => (string) p.Key == _prevOperationValue);
                    }
                    else if (osOperationProperty != null)
                    {
                        _prevOperationValue = (string) osOperationProperty.SelectedValue.Key;
                    }
                }
                IsPropertiesAvailable = _propertyGroups.AnyOpt();
                // The field is assigned directly and bypasses the setter, so the old group is not
                // deselected. The new group becomes selected when ActiveProperty is read during
                // the refresh in UpdateFeatureGroups.
                _selectedGroup = _propertyGroups.FirstOrDefault();
                UpdateFeatureGroups();
            }            
        }
        /// <summary>
        /// Recurses through chains of enum properties and returns the first one with no selected
        /// child, or the first selected child that is not an enum property.
        /// </summary>
        private IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> GetSelectedChildProperty(MachiningFeatureEnumValuePropertyViewModel enumProp)
        {
            if (enumProp.SelectedProperty == null)
            {
                return enumProp;
            }
            if (enumProp.SelectedProperty is MachiningFeatureEnumValuePropertyViewModel)
            {
                return GetSelectedChildProperty(enumProp.SelectedProperty as MachiningFeatureEnumValuePropertyViewModel);
            }
            return enumProp.SelectedProperty;
        }
        private Dictionary<string, string> ExtractPropertyValuesFromGroups()
        {
            // The helper returns values keyed by numeric property id. The last argument is the
            // negation of the application's advisor test-mode flag, and the select-mode and
            // mount-type outputs are not used here.
            var propIdsToValuesMap = MachiningFeaturesHelper.ExtractRankingPropertyValues(_propertyGroups,
                out var selectMode, out var selectedMountType, !GetApplicationConfiguration().IsAdvisorTestMode);

            var properties = new Dictionary<string, string>();
            foreach (var pv in propIdsToValuesMap)
            {
                // Keys are turned into PropId enum names, the form the features tree provider and
                // the ranked-items source info receive.
                properties.Add(((PropId) pv.Key).ToString(), pv.Value);
            }
            return properties;
        }
        
        private void OnContinue(object param)
        {
            if (_propertyGroups != null)
            {
                               
                // The search receives the root item, the extracted values, a null third argument,
                // the assembly's first brand and an empty search phrase. The assembly info must
                // list at least one brand, because First throws on an empty sequence.
                var originalProperties = ExtractPropertyValuesFromGroups();                
                IAdapterAdvisorRankedItemsSourceInfo sourceInfo = new AdapterAdvisorRankedItemsSourceInfo(_assembly.ToolTreeRootItem, originalProperties,
                    null, _assembly.Info.Brands.First(), /*searchPhrase:*/"");                
                _assembly.FetchAdapterAdvisorResults(sourceInfo);
            }
        }
        private bool CanContinue(object param)
        {
            return IsValid;
        }
        #endregion
        /// <summary>
        /// Enum properties are not added themselves; only those of their available properties that
        /// are marked used are added. Any other used property is added directly, and unused
        /// properties are skipped at every level.
        /// </summary>
        private IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> GetUsedProperties()
        {
            var records = new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();
            //Collect only Used Properties
            foreach ( var prop in _propertyGroups.SelectMany(p => p.FeatureProperties).Where(r => r.IsUsed))
            {
                //if Enum Property colle only Used Properties
                if (prop is MachiningFeatureEnumValuePropertyViewModel)
                {
                    var eprop = prop as MachiningFeatureEnumValuePropertyViewModel;
                    var csprops = eprop.AvailableProperties.Where(p => p.IsUsed);
                    records.AddRange(csprops);
                }
                else
                {
                    records.Add(prop);
                }
            }
            return records;
        }
    }


}

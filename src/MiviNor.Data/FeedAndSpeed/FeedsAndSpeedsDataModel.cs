using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// Base of the feed and speed models. It loads the calculation information, materials and
    /// defaults of the assembly, sends the input the subclass builds to the material provider and
    /// hands the answer back to the subclass: a partial update goes to
    /// UpdateInformationFromRecalculation, any other load to UpdateDataResults. Results are then
    /// rebuilt from the returned property values.
    /// </summary>
    public abstract class FeedsAndSpeedsDataModel : IFeedsAndSpeedsDataModel
    {
        private Units _unit;
        private bool _dataReady;
        private IMaterialDescriptionExt _material;
        private Coolant _dryMachiningCoolant;
        private IFeedAndSpeedDefaults _defaults;

        public event PropertyChangedEventHandler PropertyChanged;

        protected FeedsAndSpeedsDataModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper)
        {
            Assembly = assembly;
            _unit = unit;
            FeedAndSpeedHelper = feedAndSpeedHelper;
            FeedResults = new List<IFeedsAndSpeedsProperty>();
            BlankResults = new List<IFeedsAndSpeedsProperty>();
            LoadType = FeedsAndSpeedsLoadType.Initial;
        }

        #region Properties

        public IToolAssembly Assembly { get; }

        public IFeedAndSpeedHelper FeedAndSpeedHelper { get; }

        public IFeedAndSpeedCalculationInfo CalculationInfo { get; protected set; }

        public IFeedAndSpeedCalculationInput FeedAndSpeedCalculationInput => GetFeedAndSpeedCalculationInput();

        public FeedsAndSpeedsLoadType LoadType { get; set; }

        public decimal MaxRpmCutter { get; protected set; }

        public string Name { get; set; }

        public string AeTwoPointText { get; set; }

        public string ApTanText { get; set; }

        public IFeedAndSpeedInfo Info { get; set; }

        public IList<IFeedsAndSpeedsProperty> FeedResults { get; }

        public IList<IFeedsAndSpeedsProperty> BlankResults { get; }

        public bool IsValid => Info != null;

        public bool HasSavedData { get; protected set; }

        public ProductGroup ProductGroup => CalculationInfo?.FeedAndSpeedType ?? default(ProductGroup);

        public ProductSubGroup ProductSubGroup => CalculationInfo?.FeedAndSpeedSubType ?? default(ProductSubGroup);

        public IList<IMaterialDescriptionExt> Materials { get; protected set; }

        public bool IsDryMachiningAvailable { get; protected set; }

        public bool DefaultsLoaded { get; protected set; }

        public bool NeedsCalculationInfoReload { get; set; }

        public TaskScheduler TaskScheduler { get; set; }

        public long MachineId { get; set; }

        public long MachineComponentId { get; set; }

        public Dictionary<string, string> MachineParameters { get; set; }

        public virtual bool SupportsMachineInformation => false;

        public decimal MachineEfficiency { get; set; }

        public bool IsManualCalculationMode { get; protected set; }

        public bool IsBusy { get; private set; }

        public virtual bool IsRootPage => false;

        /// <summary>
        /// True while InitializeDefaults runs; setters then store values without recalculating.
        /// </summary>
        protected bool IsInitializing { get; set; }

        /// <summary>
        /// True from UpdateDataAsync until its answer has been applied.
        /// </summary>
        protected bool UpdateDataRequested { get; set; }

        protected bool IsLongCallMode { get; set; }

        public Units Unit
        {
            get { return _unit; }
            set
            {
                if (_unit == value) return;
                _unit = value;
                BroadcastUnitChange();
            }
        }

        public bool DataReady
        {
            get { return _dataReady; }
            set
            {
                _dataReady = value;
                RaisePropertyChanged("DataReady");
            }
        }

        /// <summary>
        /// Choosing another material after the defaults are loaded starts a full update.
        /// </summary>
        public IMaterialDescriptionExt Material
        {
            get { return _material; }
            set
            {
                if (ReferenceEquals(_material, value)) return;
                _material = value;
                if (DefaultsLoaded && !IsInitializing && !UpdateDataRequested)
                {
                    LoadType = FeedsAndSpeedsLoadType.FullUpdate;
                    UpdateDataAsync();
                }
                RaisePropertyChanged("Material");
            }
        }

        public Coolant DryMachiningCoolant
        {
            get { return _dryMachiningCoolant; }
            set
            {
                if (_dryMachiningCoolant == value) return;
                _dryMachiningCoolant = value;
                UpdateSpeedRecommendationBasedOnDryMachining();
                RaisePropertyChanged("DryMachiningCoolant");
            }
        }

        private IMaterialProvider MaterialProvider => Assembly.Info.JobOwner.Info.Owner.DataProvider.MaterialDataProvider;

        #endregion

        #region Subclass contract

        protected abstract IFeedAndSpeedCalculationInput GetFeedAndSpeedCalculationInput();

        public virtual void UpdateDataResults(IFeedAndSpeedInfo information)
        {
        }


        public virtual void UpdateInformationFromRecalculation(IFeedAndSpeedInfo information)
        {
        }


        public virtual void SetDefaultParameters(IFeedAndSpeedDefaults defaults)
        {
        }


        public virtual void RestorePersistedDefaults(IFeedAndSpeedCalculationInput savedData)
        {
        }


        public virtual void RebuildResultsFromData(IEnumerable<IObjectPropertyValueExtended> properties, bool isDefault)
        {
        }

        protected virtual void BroadcastUnitChange()
        {
            RaisePropertyChanged("Unit");
        }

        protected virtual void UpdateSpeedRecommendationBasedOnDryMachining()
        {
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads calculation information, materials, saved input and defaults. No calculation is
        /// started here.
        /// </summary>
        public virtual void InitializeDefaults(bool showMajorMatGroupOnly = false)
        {
            IsInitializing = true;
            try
            {
                CalculationInfo = MaterialProvider.GetFeedsAndSpeedsCalculationInformation(Unit, Assembly);
                NeedsCalculationInfoReload = false;
                Materials = FeedAndSpeedHelper.MaterialStrategy.LoadMaterials(CalculationInfo, showMajorMatGroupOnly);
                _material = FeedAndSpeedHelper.MaterialStrategy.GetDefaultMaterial(Materials, CalculationInfo);

                var savedData = CalculationInfo?.SavedInputFromPreviousCalculation;
                HasSavedData = savedData != null;
                if (HasSavedData)
                {
                    _dryMachiningCoolant = savedData.DryMachiningCoolant;
                    RestorePersistedDefaults(savedData);
                }

                SetDefaultParameters(GetDefaults());
                DefaultsLoaded = true;
            }
            finally
            {
                IsInitializing = false;
            }
        }

        public virtual void ResetModel()
        {
            DataReady = false;
            _defaults = null;
        }

        public void UpdateCalculationInfo(IFeedAndSpeedCalculationInfo calculationInfo)
        {
            CalculationInfo = calculationInfo;
        }

        /// <summary>
        /// The model's first load (the assembly's feeds and speeds opened) keeps any input saved with the assembly (Initial);
        /// later, as "Feeds and speeds default" and a unit change ask, the person's input gives way to the family's defaults.
        /// </summary>
        public void ResetToDefaults()
        {
            if (UpdateDataRequested) return;
            LoadType = Info == null ? FeedsAndSpeedsLoadType.Initial : FeedsAndSpeedsLoadType.FullUpdateDefaultsOnly;
            UpdateDataAsync();
        }

        /// <summary>
        /// Stores the current input with the assembly; from then on the model has saved data.
        /// </summary>
        public void SaveData()
        {
            LoadType = FeedsAndSpeedsLoadType.Save;
            MaterialProvider.RecomputeAndSaveFeedsAndSpeedsRelatedInfo(Assembly);
            HasSavedData = true;
        }

        public Uri GetApAeImageUri()
        {
            return FeedAndSpeedHelper.ImageStrategy?.ApAeImage;
        }

        protected IFeedAndSpeedDefaults GetDefaults()
        {
            return _defaults ?? (_defaults = MaterialProvider.GetDefaultsForFeedAndSpeed(Assembly));
        }

        /// <summary>
        /// Asks the provider for new figures on a background task and applies them on TaskScheduler
        /// (the default scheduler when none is set).
        /// </summary>
        protected void UpdateDataAsync()
        {
            UpdateDataRequested = true;
            IsBusy = true;
            DataReady = false;

            Task.Factory.StartNew(() => MaterialProvider.GetFeedsAndSpeedsForAssembly(Assembly, MachineParameters))
                .ContinueWith(t => ApplyData(t.IsFaulted ? null : t.Result), TaskScheduler ?? TaskScheduler.Default);
        }

        /// <summary>
        /// The loads of the person's changed speed or feed, by the names the families' recalculations give them
        /// (end mill, reamer, generic, indexable mill).
        /// </summary>
        private static readonly FeedsAndSpeedsLoadType[] KeptInputLoads =
        {
            FeedsAndSpeedsLoadType.CuttingSpeedAndManual, FeedsAndSpeedsLoadType.PartialParent, FeedsAndSpeedsLoadType.Partial,
            FeedsAndSpeedsLoadType.RecalculatePartialFreeDataResults,
        };

        /// <summary>
        /// Applies one answer of the provider. A partial update merges into the loaded Info; any other
        /// load replaces it and shows the default results (the rows and the inputs' titles) unless the person's speed and feed
        /// were kept (KeptInputLoads). The family applies its defaults only with the answer, after the inputs were sent:
        /// default results are therefore followed by a partial update of the inputs then shown (on the first load, the saved input).
        /// </summary>
        protected void ApplyData(IList<IFeedAndSpeedInfo> data)
        {
            var recalculate = false;
            try
            {
                var information = data?.FirstOrDefault();
                if (information == null) return;

                var isPartial = LoadType == FeedsAndSpeedsLoadType.PartialUpdateCuttingDataAndDefaults;
                if (isPartial)
                    UpdateInformationFromRecalculation(information);
                else
                    UpdateDataResults(information);

                if (Info?.ObjectPropertyValues != null)
                {
                    var isDefault = !isPartial && !KeptInputLoads.Contains(LoadType);
                    RebuildResultsFromData(Info.ObjectPropertyValues.OfType<IObjectPropertyValueExtended>().ToList(), isDefault);
                    recalculate = isDefault;
                }
            }
            finally
            {
                UpdateDataRequested = false;
                IsBusy = false;
                if (recalculate)
                {
                    LoadType = FeedsAndSpeedsLoadType.PartialUpdateCuttingDataAndDefaults;
                    UpdateDataAsync();
                }
                else
                {
                    DataReady = Info != null;
                }
            }
        }

        protected void InitializeFeedAndSpeedCalculationInput(IFeedAndSpeedCalculationInput input)
        {
            input.ToolAssemblyId = Assembly.Info.Id;
            input.ProductGroup = ProductGroup;
            input.ProductSubGroup = ProductSubGroup;
            input.Units = Unit;
            input.DryMachiningCoolant = DryMachiningCoolant;

            var material = Material?.Info;
            if (material != null)
            {
                input.MaterialGroup = material.MaterialGroup;
                input.MaterialStandard = Material.MaterialStandard ?? material.MaterialStandard;
                input.MaterialName = Material.MaterialName ?? material.MaterialName;
                input.FeedSpeedBrand = material.Brand;
            }
        }

        #endregion

        #region Property values and results

        protected static IObjectPropertyValueExtended FindProperty(string columnName, IEnumerable<IObjectPropertyValueExtended> properties)
        {
            return properties?.FirstOrDefault(p => p?.Info != null && string.Equals(p.Info.ColumnName, columnName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Numeric value of the named property, 0 when it is missing or has no value.
        /// </summary>
        protected decimal GetDecimalValueByPropertyColumnName(string columnName, IEnumerable<IObjectPropertyValueExtended> properties)
        {
            return FindProperty(columnName, properties)?.NumericValue ?? 0;
        }

        protected string GetStringValueByPropertyColumnName(string columnName, IEnumerable<IObjectPropertyValueExtended> properties)
        {
            return FindProperty(columnName, properties)?.StringValue;
        }

        protected decimal GetFeedSpeedInfoValue(IEnumerable<IObjectPropertyValueExtended> properties, string columnName)
        {
            return GetDecimalValueByPropertyColumnName(columnName, properties);
        }

        protected IPropertyUnitAndCallout GetPropertyUnitAndCallout(string columnName, IEnumerable<IObjectPropertyValueExtended> properties)
        {
            var property = FindProperty(columnName, properties);
            return property == null ? null : new PropertyUnitAndCallout(property);
        }

        /// <summary>
        /// Caption of the named property, or the column name itself when it is not in the list.
        /// </summary>
        protected string GetUserInputText(IEnumerable<IObjectPropertyValueExtended> properties, string columnName)
        {
            var property = FindProperty(columnName, properties);
            return property?.Caption ?? property?.PropertyName ?? columnName;
        }

        /// <summary>
        /// Shows the named property as a result row, replacing the row of the same code.
        /// </summary>
        protected void SetFeedResultProperty(string columnName, IEnumerable<IObjectPropertyValueExtended> properties)
        {
            var property = FindProperty(columnName, properties);
            if (property == null) return;

            var row = FeedResults.FirstOrDefault(r => r.PropertyCode == columnName);
            if (row != null)
                row.PropertyStore = property;
            else
                FeedResults.Add(new FeedsAndSpeedsProperty(columnName, property, Unit));
        }

        /// <summary>
        /// Writes a value into the result row of the given code, or of the code's recommended entry (Advance: AdvanceGeneral);
        /// rows not shown are left alone.
        /// </summary>
        protected void UpdateFeedResultValue(string propertyCode, decimal value)
        {
            var row = FeedResults.FirstOrDefault(r => r.PropertyCode?.StartsWith(propertyCode, StringComparison.Ordinal) == true || r.PropertyStore?.Info?.ColumnName == propertyCode);
            if (row?.PropertyStore != null)
            {
                row.PropertyStore.NumericValue = value;
                row.PropertyStore.StringValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Replaces the named property of Info with the recalculated one; a null one changes nothing.
        /// </summary>
        protected void UpdateInfoProperty(string columnName, IObjectPropertyValueExtended property, IList<IObjectPropertyValueExtended> infoProperties)
        {
            if (property == null || Info?.ObjectPropertyValues == null) return;

            var old = FindProperty(columnName, infoProperties);
            var index = old == null ? -1 : Info.ObjectPropertyValues.IndexOf(old);
            if (index >= 0)
                Info.ObjectPropertyValues[index] = property;
            else
                Info.ObjectPropertyValues.Add(property);
        }

        protected void ClearAllResults()
        {
            FeedResults.Clear();
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

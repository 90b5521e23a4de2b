using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using static MiviNor.CommonMobile.Logger;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Helpers;
using MiviNor.MobilePresenters.Models;
using MiviNor.Client.Infrastructure.View_Models.My_Workshop;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
    /// <summary>
    /// Class MyWorkshopFilterMobileViewModel.
    /// Implements the <see cref="NotifyPropertyChangedBase" />
    /// </summary>
    /// <seealso cref="NotifyPropertyChangedBase" />
    public class MyWorkshopFilterMobileViewModel : NotifyPropertyChangedBase
    {
        // ***********************************************************************
        // Fields
        // ***********************************************************************

        /// <summary>
        /// The dal model
        /// </summary>
        private readonly MyWorkshopFilterViewModel _dalModel;
        /// <summary>
        /// The selectable values
        /// </summary>
        private List<ISelectableObject<IMyWorkshopFilterInfo>> _selectableValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="MyWorkshopFilterMobileViewModel"/> class.
        /// </summary>
        /// <param name="dalModel">The dal model.</param>
        public MyWorkshopFilterMobileViewModel(MyWorkshopFilterViewModel dalModel)
        {
            // Selection state and filter commands all live in this wrapped model; this class only
            // adapts it for the mobile picker.
            _dalModel = dalModel;
        }

        /// <summary>
        /// Gets the selectable values.
        /// </summary>
        /// <returns>Lazy&lt;Task&lt;List&lt;ISelectableObject&lt;IMyWorkshopFilterInfo&gt;&gt;&gt;&gt;.</returns>
        public Lazy<Task<List<ISelectableObject<IMyWorkshopFilterInfo>>>> GetSelectableValues()
        {
            // Loading is deferred until the Lazy is first read, then runs once on a pool thread;
            // later reads return the same task.
            return new Lazy<Task<List<ISelectableObject<IMyWorkshopFilterInfo>>>>(() => Task.Run(() =>
            {
                try
                {
                    _dalModel.LoadItemsCommand.Execute(null);
                    // The loaded list is kept because SetSelectedValues walks it; calling that
                    // before loading finishes hits a null field.
                    _selectableValues = _dalModel.SelectableValues.ToList();
                    return _selectableValues;
                }
                catch (Exception e)
                {
                    // Any load failure is logged and turned into an empty list, so the caller's
                    // task never faults.
                    Log.Error("Error in DownloadSelectableValuesInternal {0}", e);
                    return new List<ISelectableObject<IMyWorkshopFilterInfo>>();
                }
            }));
        }

        /// <summary>
        /// Gets the selected values.
        /// </summary>
        /// <returns>List&lt;ISelectableObject&lt;IMyWorkshopFilterInfo&gt;&gt;.</returns>
        public List<ISelectableObject<IMyWorkshopFilterInfo>> GetSelectedValues()
        {
            return _dalModel.SelectedSelectableValues;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name => null;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is mandatory.
        /// </summary>
        /// <value><c>true</c> if this instance is mandatory; otherwise, <c>false</c>.</value>
        public bool IsMandatory { get; set; }
        /// <summary>
        /// Gets a value indicating whether [supports images].
        /// </summary>
        /// <value><c>true</c> if [supports images]; otherwise, <c>false</c>.</value>
        public bool SupportsImages => false;

        /// <summary>
        /// Gets a value indicating whether this instance is state valid.
        /// </summary>
        /// <value><c>true</c> if this instance is state valid; otherwise, <c>false</c>.</value>
        public bool IsStateValid => true;

        /// <summary>
        /// Gets a value indicating whether [add button visible].
        /// </summary>
        /// <value><c>true</c> if [add button visible]; otherwise, <c>false</c>.</value>
        public bool AddButtonVisible { get; }
        /// <summary>
        /// Gets a value indicating whether [refresh button visible].
        /// </summary>
        /// <value><c>true</c> if [refresh button visible]; otherwise, <c>false</c>.</value>
        public bool RefreshButtonVisible { get; }

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>The units.</value>
        public Units Units => Units.Metric;
        /// <summary>
        /// Gets a value indicating whether [supports multiselect].
        /// </summary>
        /// <value><c>true</c> if [supports multiselect]; otherwise, <c>false</c>.</value>
        public bool SupportsMultiselect => true;

        /// <summary>
        /// Sets the selected values.
        /// </summary>
        /// <param name="selectedValuesToSet">The selected values to set.</param>
        public void SetSelectedValues(IEnumerable<ISelectableObject<IMyWorkshopFilterInfo>> selectedValuesToSet)
        {
            var isChanged = false;
            var selectedValues = selectedValuesToSet.ToList();
            // Membership uses Contains, so selection matches items by equality against the loaded
            // list; values not in that list are ignored.
            foreach (var selectableObject in _selectableValues)
            {
                var shouldSelect = selectedValues.Contains(selectableObject);
                if (selectableObject.IsSelected != shouldSelect)
                {
                    isChanged = true;
                    selectableObject.IsSelected = shouldSelect;
                }
            }

            var existingSelection = _dalModel.SelectedSelectableValues;
            // Once enabled, apply stays enabled: a later call that changes nothing does not turn
            // it off.
            _dalModel.IsApplyFilterEnabled = _dalModel.IsApplyFilterEnabled || isChanged;
        }

        /// <summary>
        /// Adds or refreshes this instance.
        /// </summary>
        public void AddOrRefresh()
        {
            _dalModel.AddOrUpdateFilterCommand.Execute(null);
        }

        /// <summary>
        /// Called when the combo box was closed.
        /// </summary>
        public void ComboBoxWasClosed()
        {
            // Closing the combo box applies the current filter straight away.
            AddOrRefresh();
        }
    }
}

/*
 * Presents workpiece materials as a filter. It turns the filter's flat list of selectable values
 * into a two-level tree grouped under the parent materials that the workpiece material service
 * reports. Loading is deferred: LoadItems sets ShouldGetSelectableValues once and raises change
 * notifications, after which every read of HierarchicalSelectableValues rebuilds the tree under
 * the inherited selectable-values lock. The More command opens a material options dialog. Its
 * result goes through AddItemToSelectableValuesCallback, which marks or adds the chosen material,
 * and ApplyFilters then reapplies the filters of the current job's tool assembly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Client.Infrastructure.Views.Workpiece;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public class FilterWorkpieceMaterialViewModel : FilterSelectableValuesViewModel<IObjectDisplayInfo<IMaterialInfo>>
    {
        /// <summary>
        /// Created on the first read of MoreClickedCommand and reused after that, so bindings
        /// always get the same command instance.
        /// </summary>
        private System.Windows.Input.ICommand? _moreClickedCommand;
        /// <summary>
        /// Last tree that was built; while loading has not been requested it is returned as is, so
        /// it stays null until the first rebuild.
        /// </summary>
        private BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>? _hierarchicalSelectableValues;
        /// <summary>
        /// Callback that is invoked after material was selected
        /// </summary>
        public System.Action<string>? MaterialSelected { get; set; }

        public override System.Windows.Input.ICommand? MoreClickedCommand
        {
            get { return _moreClickedCommand ?? (_moreClickedCommand = new DelegateCommand(OnMoreClicked)); }
        }

        public FilterWorkpieceMaterialViewModel(FilterStringValueDescriptionPairsWorkpieceMaterial filterStringValues) : base(filterStringValues)
        {
            // Routes the base AddItemToSelectableValues delegate to this class's callback, so the
            // call made after the options dialog closes ends up in
            // AddItemToSelectableValuesCallback.
            AddItemToSelectableValues = AddItemToSelectableValuesCallback;
            ShowMore = ClientBranding.Instance.SelectedBrand.DisplayAdvancedWorkpieceOptions;
            ShowTextInsideColoredRectangle = true;
        }

        public void AddSelectableValue(SelectableObject<IObjectDisplayInfo<IMaterialInfo>> item)
        {
            // When Filter does not provide material values, the item is dropped without notice.
            if (!(Filter is ISelectableValuesProvider<IObjectDisplayInfo<IMaterialInfo>> filter))
            {
                return;
            }

            // Goes into the filter's flat list only; the tree shows it on the next read of
            // HierarchicalSelectableValues.
            filter.SelectableValues.Add(item);
        }

        public BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>? HierarchicalSelectableValues
        {
            get
            {
                // Serialises rebuilds, so the background task from GetLazyTaskHierarchical and UI
                // bindings cannot build the tree at the same time.
                lock (_selectableValuesLock)
                {
                    // Null (never loaded) and false both return the cached tree without touching
                    // the service.
                    if (!ShouldGetSelectableValues.HasValue || !ShouldGetSelectableValues.Value)
                    {
                        return _hierarchicalSelectableValues;
                    }

                    var selectableValuesFromBase = SelectableValues;
                    _hierarchicalSelectableValues = this.GetWorkpieceMaterialSelectableValues(selectableValuesFromBase);

                    return _hierarchicalSelectableValues;
                }
            }
        }

        public BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> LoadingValues
        {
            get
            {
                // Builds a new list on each read with one "loading" node that itself has one
                // "loading" child, so a tree view has an expandable placeholder while real data
                // loads.
                var loadlingValues = new BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>();

                var helper = new SelectableObject<IObjectDisplayInfo<IMaterialInfo>>(new ObjectDisplayInfo<IMaterialInfo>(new MaterialInfo(string.Empty, string.Empty), Resource.LoadingData), false, null);
                helper.SubGroups.Add(new SelectableObject<IObjectDisplayInfo<IMaterialInfo>>(new ObjectDisplayInfo<IMaterialInfo>(new MaterialInfo(string.Empty, string.Empty), Resource.LoadingData), false, null));

                loadlingValues.Add(helper);

                return loadlingValues;
            }
        }

        /// <summary>
        /// Returns only the selected values, adding each value at most once. A minor-group value is
        /// skipped when result already holds an entry for its major group. The check only sees
        /// entries added earlier in the loop, so the outcome depends on the order of
        /// SelectableValues.
        /// </summary>
        public override List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> SelectedSelectableValues
        {
            get
            {
                // Without a material values provider there is nothing to select, so an empty list
                // is returned.
                if (!(Filter is ISelectableValuesProvider<IObjectDisplayInfo<IMaterialInfo>> providerBase))
                {
                    return new List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>();
                }

                var result = new List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>();

                var service = ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();

                // The parent list is fetched once per read instead of once per value.
                var parentMaterials = WorkpieceMaterialHelper.GetParentMaterials(service);

                foreach (var selectable in providerBase.SelectableValues)
                {
                    // A value counts as a major-group entry when its GroupName equals some
                    // parent's MajorMaterialGroup; anything else is treated as a minor group.
                    var parentMaterial = parentMaterials.FirstOrDefault(m => m.MajorMaterialGroup == selectable.ObjectData.Value.GroupName);

                    if (parentMaterial != null)
                    {
                        // Duplicates are detected with == on the material values, so two equal
                        // values yield one entry.
                        var subEntry =
                            result.FirstOrDefault(x => x.ObjectData.Value == selectable.ObjectData.Value);

                        if (subEntry == null)
                        {
                            if (selectable.IsSelected)
                            {
                                result.Add(selectable);
                            }

                        }

                    }
                    else
                    {
                        // Looks up the major group that owns this minor group, so the selection
                        // can be collapsed when that major group is already present.
                        var parentMaterialGroup = WorkpieceMaterialHelper.GetMajorMaterialGroupOfMinorGroup(service, selectable.ObjectData.Value.GroupName);

                        var parentEntry =
                            result.FirstOrDefault(x => x.ObjectData.Value.GroupName == parentMaterialGroup.MaterialGroup);

                        if (parentEntry == null && selectable.IsSelected)
                        {
                            var subEntry =
                                result.FirstOrDefault(x => x.ObjectData.Value == selectable.ObjectData.Value);

                            if (subEntry == null)
                            {
                                result.Add(selectable);
                            }
                        }


                    }
                }

                return result;
            }
        }

        /// <summary>Loads the material tree in the background when first asked for.</summary>
        public System.Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>>> GetLazyTaskHierarchical() =>
            new System.Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>>>(() => Task.Run(() => { LoadItems(null); return HierarchicalSelectableValues?.ToList(); }));

        protected override void LoadItems(object parameter)
        {
            // Any value, including false, ends the method, so loading is switched on at most once
            // per instance; the parameter is ignored.
            if (ShouldGetSelectableValues.HasValue)
            {
                return;
            }

            // The flag is set before the notifications, so bindings that re-read
            // HierarchicalSelectableValues get a freshly built tree rather than the cached null.
            ShouldGetSelectableValues = true;
            RaisePropertyChanged(() => HasImages);
            RaisePropertyChanged(() => HierarchicalSelectableValues);
            RaisePropertyChanged(() => SelectableValues);
        }

        /// <summary>
        /// For each parent material that has a matching value in the flat list, a new unselected
        /// wrapper node is created. It holds that value as its only child, and the value in turn
        /// gets every value whose group is one of the parent's related materials. The result is
        /// wrapper, then parent value, then minor values. Values that match neither a parent nor a
        /// related group do not appear in the tree.
        /// </summary>
        private BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> GetWorkpieceMaterialSelectableValues(BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>> selectableValuesFromBase)
        {
            var service = ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();

            var selectableValues = new BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>();

            var provider = Filter as ISelectableValuesProvider<IObjectDisplayInfo<IMaterialInfo>>;

            // Change subscriptions on the provider are dropped while ParentObject and SubGroups
            // are rewired, and restored just before returning.
            UnSubscribeForValuesChanges(provider);

            var parentMaterials = WorkpieceMaterialHelper.GetParentMaterials(service);

            foreach (var parentMaterial in parentMaterials)
            {
                var parentMaterialFromServer = selectableValuesFromBase.FirstOrDefault(m => m.ObjectData!.Value!.GroupName == parentMaterial.MajorMaterialGroup);

                // Parents with no matching value produce no node at all.
                if (parentMaterialFromServer == null)
                {
                    continue;
                }


                var parentMaterialFromSelectableValues = new SelectableObject<IObjectDisplayInfo<IMaterialInfo>>(new ObjectDisplayInfo<IMaterialInfo>(parentMaterialFromServer.ObjectData.Value, parentMaterialFromServer.ObjectData.Description, parentMaterialFromServer.ObjectData.ImageId, parentMaterialFromServer.ObjectData.Count), false, null);

                parentMaterialFromServer.ParentObject = parentMaterialFromSelectableValues;
                parentMaterialFromSelectableValues.SubGroups.Add(parentMaterialFromServer);
                // The value objects come from the flat list and are reused on every rebuild.
                // Clearing their children first means each rebuild starts from an empty child list
                // instead of appending the same minor values again.
                parentMaterialFromServer.SubGroups.Clear();

                var materialParent = WorkpieceMaterialHelper.CreateMaterial(parentMaterial.MajorMaterialGroup, parentMaterial.Description);

                // When no material can be created, the parent node is still added, but without
                // children.
                if (materialParent != null)
                {
                    var subMaterials = WorkpieceMaterialHelper.GetRelatedMaterials(materialParent, service);

                    foreach (var subMaterial in subMaterials)
                    {
                        // Every value of this minor group is attached, in list order.
                        var subMaterialList = selectableValuesFromBase.Where(m => m.ObjectData!.Value!.GroupName == subMaterial.MaterialGroup).ToList();

                        subMaterialList.ForEach(m =>
                        {
                            m.ParentObject = parentMaterialFromServer;
                            parentMaterialFromServer.SubGroups.Add(m);
                        });
                    }
                }

                selectableValues.Add(parentMaterialFromSelectableValues);
            }

            SubscribeForValuesChanges(provider);
            return selectableValues;
        }

        /// <summary>
        /// Marks the dialog's active material in the filter's values, or adds it as a new selected
        /// value when no existing value matches.
        /// </summary>
        private void AddItemToSelectableValuesCallback(object? viewModel)
        {
            var optionViewModel = viewModel as WorkpieceMaterialOptionsViewModel;

            if (optionViewModel?.ActiveMaterial == null)
            {
                return;
            }

            var filter = Filter as ISelectableValuesProvider<IObjectDisplayInfo<IMaterialInfo>>;

            if (filter == null)
            {
                return;
            }

            var wasFound = false;

            foreach (var selectableObject in filter.SelectableValues)
            {
                // Every value is deselected first, so afterwards only values matching both the
                // group and the display text are selected.
                selectableObject.IsSelected = false;

                if (selectableObject.ObjectData.Value.GroupName != optionViewModel.ActiveMaterial.Material.MaterialGroup || selectableObject.ObjectData.Description != optionViewModel.ActiveMaterial.Text)
                {
                    continue;
                }

                wasFound = true;
                selectableObject.IsSelected = true;

            }

            // When an existing value matched, nothing is added and MaterialSelected is not
            // invoked.
            if (wasFound)
            {
                return;
            }

            // The new value is built from the active material, with a count of 0 and its image id
            // converted to int.
            var newObject = new SelectableObject<IObjectDisplayInfo<IMaterialInfo>>(
                                new ObjectDisplayInfo<IMaterialInfo>(
                                    new MaterialInfo(
                                        optionViewModel.ActiveMaterial.Material.MaterialGroup,
                                        optionViewModel.ActiveMaterial.Text,
                                        optionViewModel.ActiveMaterial.MaterialId,
                                        optionViewModel.ActiveMaterial.MaterialStandard,
                                        optionViewModel.ActiveMaterial.MaterialName,
                                        optionViewModel.ActiveMaterial.MaterialBrand),
                                    optionViewModel.ActiveMaterial.Text,
                                    0,
                                    (int)optionViewModel.ActiveMaterial.ImageId
                                    ),
                                false,
                                null);

            filter.SelectableValues.Add(newObject);

            newObject.IsSelected = true;

            // When SelectedValues is not a string, the callback receives null.
            MaterialSelected?.Invoke(SelectedValues as string);
        }

        private async void OnMoreClicked()
        {
            WorkpieceMaterialOptionsViewModel? optionViewModel = null;

            // Without a composition container no dialog can be created, and the method returns
            // without changing state.
            var container = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();

            if (container != null)
            {
                var view = container.GetExportedValue<IWorkpieceMaterialOptionsView>();

                var service = ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();

                optionViewModel = new WorkpieceMaterialOptionsViewModel(view, service);
            }

            if (optionViewModel == null)
            {
                return;
            }

            // Captured before IsModified is reset, so a cancelled dialog reapplies the filters
            // only if an action was available beforehand.
            var actionWasAvailable = IsAnyActionAvailable;
            IsModified = false;

            // ShowOptions runs on a pool task; OptionSelected is read only after that task
            // completes.
            await Task.Factory.StartNew(() =>
            {
                optionViewModel.ShowOptions(true);
            });

            if (optionViewModel.OptionSelected)
            {
                AddItemToSelectableValues(optionViewModel);
                ApplyFilters();
            }

            else if (actionWasAvailable)
            {
                ApplyFilters();
            } 
        }

        private void ApplyFilters()
        {
            var session = ApplicationObjectsProvider.Instance.Get<Interface.ISession>();

            // Returns without effect when there is no session, no current job or no tool assembly.
            if (session?.Info.User.CurrentJob?.CurrentToolAssembly == null)
            {
                return;
            }

            // The filter is enabled only on the path where the filters are actually reapplied.
            IsEnabled = true;

            session.Info.User.CurrentJob.CurrentToolAssembly.ApplyFilters();
        }
    }
}

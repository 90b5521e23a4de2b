/*
 * Presents an AddOrEditMachineViewModel as a mobile edit page. It mirrors the wrapped model's
 * machine-level properties and its machine components into one bindable list of property groups,
 * and exposes Add Spindle, Save and Cancel buttons that run the wrapped model's commands. Its busy
 * state is turned into a loading task and wait message. The constructor subscribes to the wrapped
 * model's PropertyChanged, SaveCommand.CanExecuteChanged and MachineComponents.CollectionChanged
 * events, and Close removes those subscriptions and calls Leave. While the general-information
 * group exists it sits at index 0, followed by one group per component in MachineComponents order,
 * so every component index is shifted by one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.Machines
{
    public class EditMachineViewModel : ModelBase, IModel, IClosingAwareModel, IModelWithDalViewModel
    {
        /// <summary>
        /// Created each time the wrapped model reports busy and completed when it reports not busy,
        /// which ends the LoadingTask the page is waiting on.
        /// </summary>
        private TaskCompletionSource<bool> _taskSource;
        /// <summary>
        /// General machine information group; it is null while the wrapped model has no properties,
        /// and when set it is always at index 0 of _components.
        /// </summary>
        private FeaturePagePropertyGroup _firstGroup;
        private BindingList<FeaturePagePropertyGroup> _components;
        private readonly IWorkflowAggregator _workflowAggregator;
        private IDispatcherContext _dispatcherContext;

        public NavigationBarModel NavigationBarModel { get; private set; }

        public AddOrEditMachineViewModel ViewModel { get; private set; }

        public BindingList<FeaturePagePropertyGroup> Components
        {
            get { return _components; }
            private set
            {
                _components = value;
                OnPropertyChanged("Components");
            }
        }

        public SimpleCommand AddSpindleCommand
        {
            // Casts the wrapped command, so a command of any other ICommand type throws
            // InvalidCastException here.
            get { return (SimpleCommand)ViewModel.AddSpindleCommand; }

        }

        public EditMachineViewModel(IWorkflowAggregator workflowAggregator, INavigationBarModelProducer2 navigationBarModelProducer2, AddOrEditMachineViewModel viewModel)
        {
            _workflowAggregator = workflowAggregator;
            // Resolved once and used to move collection-change handling onto the dispatcher
            // thread.
            _dispatcherContext = _workflowAggregator.Container.Resolve<IDispatcherContext>();

            ViewModel = viewModel;

            _components = new BindingList<FeaturePagePropertyGroup>();

            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            SaveButton = new ButtonWithImageModel("/Icons/FromDesktop/save.png", Resource.Save,
                () =>
                {
                    ViewModel.SaveCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                });
            AddSpindleButton = new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.AddSpindle,
                                                        () =>
                                                        {
                                                            ViewModel.AddSpindleCommand.Execute(null);
                                                            return TaskHelper.CompletedTask;
                                                        })
                {
                    Enabled = true
                };
            CancelButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Cancel,
                () =>
                {
                    ViewModel.CancelCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                })
            {
                Enabled = true
            };

            ViewModel.SaveCommand.CanExecuteChanged += SaveCommand_CanExecuteChanged;
            // Called once with null arguments so SaveButton starts with the command's current
            // CanExecute state instead of waiting for the first change event.
            SaveCommand_CanExecuteChanged(null, null);

            Menu = new List<ButtonWithImageModel>() {AddSpindleButton, SaveButton, CancelButton};

            // The handler is attached before the existing components are copied; ToList iterates a
            // snapshot of the collection.
            ViewModel.MachineComponents.CollectionChanged += MachineComponentsOnCollectionChanged;
            foreach (var spindle in ViewModel.MachineComponents.ToList())
            {
                _components.Add(CreateComponentPropertyGroup(spindle));
            }

            // Runs after the component groups are added because it inserts the general group at
            // index 0, ahead of them.
            RedrawProperties();

            LoadingMessage = ViewModel.WaitMessage;
            // If the wrapped model is already busy, this creates a pending LoadingTask right away.
            RefreshIsBusy();
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handles property changes by name; names not listed here are ignored.
            if (e.PropertyName == "WaitMessage")
            {
                LoadingMessage = ViewModel.WaitMessage;
            }
            else if (e.PropertyName == "IsBusy")
            {
                RefreshIsBusy();
            }
            else if (e.PropertyName == "Properties")
            {
                RedrawProperties();
            }
            else if (e.PropertyName == "IsValid")
            {
                // Leads back to SaveCommand_CanExecuteChanged, which updates SaveButton.Enabled.
                ViewModel.SaveCommand.RaiseCanExecuteChanged();
            }
            else if (e.PropertyName == "Units")
            {
                // Notify underlying VMs that we want them to update themselves (we don't know if they have disabled event propagation)
                foreach (var property in Components.SelectMany(o => o.Properties))
                {
                    property.OnPropertyChanged("Unit");
                }
            }
        }

        private void RefreshIsBusy()
        {
            // Each busy report replaces LoadingTask with a new pending task; a not-busy report
            // completes only the most recent source.
            if (ViewModel.IsBusy)
            {
                LoadingTask = (_taskSource = new TaskCompletionSource<bool>()).Task;
            }
            else if (_taskSource != null)
            {
                _taskSource.SetResult(true);
            }
        }

        private void RedrawProperties()
        {
            // Get Machine Properties
            if (ViewModel.Properties==null || ViewModel.Properties.Count == 0)
            {
                // When the properties disappear, the group is removed and the index offset for
                // components drops back to 0.
                if (_firstGroup != null) _components.Remove(_firstGroup);
                _firstGroup = null;
            }
            else
            {
                // Reuses the existing group so it keeps its position and identity in the list;
                // only its Properties list is replaced.
                var group = _firstGroup ?? new FeaturePagePropertyGroup()
                {
                    Title = Resource.GeneralMachineInformation,
                    IsDeletable = false
                };
                group.Properties = CreateProperties(ViewModel.Properties).ToList();

                // If it doesn't exist add it to list
                if (_firstGroup==null)
                {
                    _firstGroup = group;
                    _components.Insert(0, _firstGroup);
                }
            }

            OnPropertyChanged("Components");
        }

        private void MachineComponentsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_dispatcherContext.CheckAccess())
            {
                // Re-runs this handler on the dispatcher thread with the same arguments and skips
                // the work on the calling thread.
                _dispatcherContext.Invoke(new Action(() => MachineComponentsOnCollectionChanged(sender, e)));
                return;
            }

            // Maps MachineComponents indices to list indices, e.g. with the general group present,
            // component 2 lives at _components index 3.
            var offset = _firstGroup == null ? 0 : 1;

            if(e.Action== NotifyCollectionChangedAction.Add)
            {
                // Example: NewStartingIndex 1, two new items and offset 1 insert the new groups at
                // indices 2 and 3, in order.
                var addPosition = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                {
                    _components.Insert(addPosition + offset, CreateComponentPropertyGroup((MachineComponentViewModel)item));
                    addPosition++;
                }
                OnPropertyChanged("Components");
            }
            else if(e.Action==NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    var component = (MachineComponentViewModel)item;
                    // Removes at the same index each pass because later groups shift down, e.g.
                    // OldStartingIndex 0, two items and offset 1 call RemoveAt(1) twice and drop
                    // the groups that were at indices 1 and 2.
                    _components.RemoveAt(e.OldStartingIndex + offset);
                }
                OnPropertyChanged("Components");
                
            }
            else if(e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Builds a new list instead of clearing, so bound views pick up the new instance
                // through the Components notification below.
                _components  = new BindingList<FeaturePagePropertyGroup>();

                if (_firstGroup!=null) _components.Add(_firstGroup);

                foreach (var spindle in ViewModel.MachineComponents)
                {
                    _components.Add(CreateComponentPropertyGroup(spindle));
                }
                OnPropertyChanged("Components");
            }
            else
            {
                // Move and Replace actions are not handled and throw.
                throw new NotImplementedException(string.Format("EditMachineViewModel does not support {0} at this time", e.Action));
            }
        }

        private void SaveCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            SaveButton.Enabled = ViewModel.SaveCommand.CanExecute(null);
        }

        private FeaturePagePropertyGroup CreateComponentPropertyGroup(MachineComponentViewModel component)
        {
            var group = new FeaturePagePropertyGroup()
                    {
                        IsDeletable = true,
                        DalViewModel = component, 
                        Title = component is MachineTurretViewModel ? Resource.TurretToolSpindle : Resource.Spindle
                    };
            // Deleting the group only runs the component's DeleteCommand; _components itself is
            // changed only by the collection-change handler.
            group.Deleted += (sender, e) => component.DeleteCommand.Execute(null);

            var properties = new List<IFeaturePagePropertyBase>();
            properties.AddRange(CreateProperties(component.Properties));
            group.Properties = properties;

            return group;
        }

        /// <summary>
        /// Yields lazily, so an unsupported property type throws only when the caller enumerates,
        /// which happens at the ToList or AddRange calls. The string type is tested before the
        /// numeric type.
        /// </summary>
        private IEnumerable<IFeaturePagePropertyBase> CreateProperties(IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> properties)
        {

            foreach (var property in properties)
            {
                var st = property as MachiningFeatureStringPropertyViewModel;
                var num = property as MachiningFeatureNumericPropertyViewModel;

                if (st != null)
                {
                    yield return new StringFeaturePageProperty(st){ShowIsValid = true};
                }
                else if (num != null)
                {
                    yield return new NumericFeaturePageProperty(num){ShowIsValid = true};
                }
                else
                {
                    throw new NotImplementedException("EditMachineViewModel not fully updated.");
                }
            }

        }

        public  ButtonWithImageModel   SaveButton { get; internal set; }
        public ButtonWithImageModel   AddSpindleButton { get; internal set; }
        public ButtonWithImageModel   CancelButton { get; internal set; }

        public List<ButtonWithImageModel> Menu{ get; private set;}

        /// <summary>
        /// Uploads on a long-running task, then stores the returned id, clears the loaded flag and
        /// raises ImageUri so the image is fetched again, and marks the data dirty. These property
        /// changes are raised from the background task.
        /// </summary>
        public Task UpdateImageAsync(string path)
        {
            return TaskHelper.StartNewLongRunning(() =>
            {
                var id = _workflowAggregator.Session.Info.User.DataProvider.MachinesDataProvider.UploadImageFile(path);
                ViewModel.__imageId = id;
                ViewModel.__imageLoaded = false;
                ViewModel.RaisePropertyChanged("ImageUri");
                ViewModel.IsDataDirty = true;
    
            });
        }
        public override Task Close()
        {
            // Unsubscribes from the wrapped model's events so it no longer calls back into this
            // page after Leave.
            base.Close();
            ViewModel.SaveCommand.CanExecuteChanged-= SaveCommand_CanExecuteChanged;
            ViewModel.MachineComponents.CollectionChanged -= MachineComponentsOnCollectionChanged;
            ViewModel.Leave();
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// Explicit interface implementation that hands out the wrapped model.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel { get { return ViewModel; } }
    }
}

/*
 * Backs an add-or-edit screen for an NC machine. It loads property groups from the machine service
 * in the background and builds property view models from them: group 0 for the machine itself,
 * group 1 for spindles and group 2 for turrets. Enter starts that load, and the dispatcher
 * callback runs RefreshGroups, which builds the machine properties and then rebuilds the component
 * list; components can only be created once _groups has been filled. Every property and component
 * view model reports to HandlePropertyChanged, which sets the dirty flag and refreshes IsValid,
 * ErrorMessage and the save command. Saving runs on a background task that creates the machine if
 * needed, writes units, image id and inputs into it, adds or updates each spindle and turret, then
 * reloads the machine and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
	/// <summary>
	/// State is shared between the UI thread and background tasks: save and delete tasks read and
	/// write _machineExt.Machine and read MachineComponents, while dispatcher callbacks replace
	/// _groups and the component list.
	/// </summary>
	public class AddOrEditMachineViewModel : ActivityViewModel
    {
        /// <summary>
        /// Reads and writes the backing field directly, with no change notification and no dirty
        /// marking; changing it does not reset _imageLoaded, so ImageUri keeps its cached value.
        /// </summary>
        public int __imageId
        {
            get { return _imageId; }
            set { _imageId = value; }
        }

        /// <summary>
        /// Setting this to false makes the next ImageUri read rebuild the Uri from _imageId.
        /// </summary>
        public bool __imageLoaded
        {
            get { return _imageLoaded; }
            set { _imageLoaded = value; }
        }
        
        #region  Commands

        /// <summary>
        /// Typed as SimpleCommand rather than ICommand so RaiseCanExecuteChanged can be called on
        /// it.
        /// </summary>
        private SimpleCommand _saveCommand;
        private ICommand _cancelCommand;
        private ICommand _addSpindleCommand;
        private ICommand _addTurretSpindleCommand;
        private ICommand _editMachineImageCommand;

        #endregion

        #region Private fields

        /// <summary>
        /// Cached result of the last image lookup; ImageUri fills it lazily.
        /// </summary>
        private Uri _imageUri;
        private bool _imageLoaded;
        private readonly INcMachineExt _machineExt;
        private int _imageId;
        private readonly IImageCacheService _imageCacheService;
        /// <summary>
        /// Created anew in each Enter and cancelled in Leave; only the property-group load observes
        /// its token.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private readonly INcMachineService _ncMachineService;
        private Units _units;
        /// <summary>
        /// Null until RefreshGroups has built the machine-level properties from group 0.
        /// </summary>
        private IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> _properties;

        #endregion

        /// <summary>
        /// Compares the count before and after because the inner method returns early when the user
        /// declines the confirmation. For example, with 3 components and a cancelled prompt the
        /// count stays 3 and the dirty flag is left as it was.
        /// </summary>
        private void OnDeleteMachineComponent(MachineComponentViewModel target)
        {
            var count = MachineComponents.Count;

            OnDeleteMachineComponent_(target);

            if (MachineComponents.Count < count)
            {
                IsDataDirty = true;
            }
        }

        /// <summary>
        /// Raises ImageUri again after loading, because loading replaces _imageId.
        /// </summary>
        private void LoadMachineInfo()
        {
            LoadMachineInfo_();
            RaisePropertyChanged(() => ImageUri);
        }

        #region Getters & Setters

        /// <summary>
        /// Resolves the Uri lazily, only once per image id and only when the id is positive. With
        /// id 0 it returns whatever _imageUri already holds. The setter stores through SetProperty
        /// and assigns that result to IsDataDirty, which in turn refreshes the save command.
        /// </summary>
        public Uri ImageUri
        {
            get
            {
                if (!_imageLoaded && _imageId > 0)
                {
                    _imageUri = ImageHelper.GetMachineImageUriByImageId(_imageId, _imageCacheService);
                    _imageLoaded = true;
                }
                return _imageUri;
            }
            set { IsDataDirty = SetProperty(ref _imageUri, value, () => ImageUri); }
        }

        #endregion

        #region command properties

        /// <summary>
        /// Each command is created on first access and cached. This one has no can-execute
        /// predicate, so it is always enabled.
        /// </summary>
        public ICommand EditMachineImageCommand
        {
            get { return _editMachineImageCommand ?? (_editMachineImageCommand = new SimpleCommand(EditMachineImage)); }
        }

        public ICommand AddSpindleCommand
        {
            get { return _addSpindleCommand ?? (_addSpindleCommand = new SimpleCommand(OnAddSpindle, p => true)); }
        }

        public ICommand AddTurretToolSpindleCommand
        {
            get
            {
                return _addTurretSpindleCommand ??
                       (_addTurretSpindleCommand = new SimpleCommand(OnAddTurretToolSpindle, p => true));
            }
        }
        
        /// <summary>
        /// Enabled by CanSave. It is re-queried whenever IsDataDirty changes and from
        /// RaisePropertyChanges.
        /// </summary>
        public SimpleCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new SimpleCommand(OnSave, CanSave)); }
        }

        /// <summary>
        /// Navigates back without writing anything; unsaved edits are dropped.
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new SimpleCommand(GoToPreviousPage)); }
        }

        #endregion
        
        #region properties

        /// <summary>
        /// Holds spindle and turret view models, in the order of the machine's Spindles when
        /// loaded, with new components appended at the end.
        /// </summary>
        private readonly ObservableCollection<MachineComponentViewModel> _machineComponents =
            new ObservableCollection<MachineComponentViewModel>();

        public ObservableCollection<MachineComponentViewModel> MachineComponents
        {
            get { return _machineComponents; }
        }

        /// <summary>
        /// A changed unit is persisted through DataHelpers.SaveUnit and copied onto the machine if
        /// one exists. RefreshUnit then converts every numeric property already on screen.
        /// LoadMachineInfo_ writes _units directly, so loading a machine skips all of this and only
        /// raises Units.
        /// </summary>
        public Units Units
        {
            get { return _units; }
            set
            {
                if (_units != value)
                {
                    _units = value;
                    DataHelpers.SaveUnit(_units);
                    if (_machineExt.Machine != null)
                    {
                        _machineExt.Machine.Units = _units;
                    }
                    RefreshUnit();
                    RaisePropertyChanged(() => Units);
                }
            }
        }

        /// <summary>
        /// Null until the property groups have loaded.
        /// </summary>
        public IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// False while the machine properties are not yet built, so saving stays disabled until the
        /// groups arrive. Otherwise every machine property and every component property must be
        /// valid. With no components, the component check passes on its empty sequence. A single
        /// invalid spindle property makes the whole result false.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (_properties != null)
                {
                    if (_properties.All(q => q.IsValid))
                    {
                        return _machineComponents.SelectMany(r => r.Properties).All(r => r.IsValid);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Can be empty even when IsValid is false, because GetFirstErrorMessage only looks at
        /// mandatory properties.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return IsValid ? string.Empty : GetFirstErrorMessage();
            }
        }

        private bool _isDataDirty;
        /// <summary>
        /// By use, index 0 is the machine group, 1 the spindle group and 2 the turret group. It
        /// starts empty and is replaced only by a non-empty load result.
        /// </summary>
        private IList<IMachiningFeaturePropertyGroupOfProperties> _groups = new List<IMachiningFeaturePropertyGroupOfProperties>();

        /// <summary>
        /// The save command is refreshed only when the flag actually changes value.
        /// </summary>
        public bool IsDataDirty
        {
            get { return _isDataDirty; }
            set
            {
                if (SetProperty(ref _isDataDirty, value, () => IsDataDirty))
                {
                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Units start from the application configuration; loading an existing machine later
        /// replaces them with the machine's own units.
        /// </summary>
        public AddOrEditMachineViewModel(IContext context, INcMachineExt machineExt,
            INcMachineService ncMachineService, IImageCacheService imageCacheService)
			: base(context)
        {
            if (machineExt == null)
                throw new ArgumentNullException("machineExt");
            
            if (machineExt == null)
                throw new ArgumentNullException("ncMachineService");

            if (machineExt == null)
                throw new ArgumentNullException("imageCacheService");

            _ncMachineService = ncMachineService;
            _machineExt = machineExt;
            _imageCacheService = imageCacheService;
            _units = Get<IApplicationConfiguration>().CurrentSettings.CurrentUnits;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Searches machine properties first, then components in list order, and returns the first
        /// mandatory invalid property's message; invalid optional properties are ignored.
        /// </summary>
        private string GetFirstErrorMessage()
        {
            IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> violatedInput = null;

            if (_properties != null)
            {
                violatedInput = _properties.FirstOrDefault(p => p.IsMandatory && !p.IsValid);
            }

            if (violatedInput == null)
            {
                violatedInput = _machineComponents.SelectMany(r => r.Properties).FirstOrDefault(q => q.IsMandatory && !q.IsValid);
            }

            return violatedInput != null ? violatedInput.ErrorMessage : string.Empty;
        }

		#region COMMANDS
        #region Create spindle/turret/update save/go to previous page/canSave commands.
		/// <summary>
		/// The view model is created with no backing spindle, so saving adds it to the machine
		/// instead of updating one. Adding it does not set the dirty flag, so the save command
		/// stays disabled until something else marks the data dirty.
		/// </summary>
		private void OnAddSpindle(object param)
		{
			var spindleViewModel = CreateSpindleViewModel(null);
			spindleViewModel.PropertyChanged += HandlePropertyChanged;
			_machineComponents.Add(spindleViewModel);
			RaisePropertyChanges();
		}

		/// <summary>
		/// Same as OnAddSpindle, but the null turret makes saving call AddTurretToMachine.
		/// </summary>
		private void OnAddTurretToolSpindle(object param)
		{
			var turretViewModel = CreateTurretViewModel(null);
			turretViewModel.PropertyChanged += HandlePropertyChanged;
			_machineComponents.Add(turretViewModel);
			RaisePropertyChanges();
		}

		private void OnSave(object param)
		{
            SaveMachineInformation();
        }

        /// <summary>
        /// Passes true to the breadcrumb navigation; the page is left without saving.
        /// </summary>
        private void GoToPreviousPage(object obj)
        {
            GetApplicationContext().Get<IActivity>().ControllerView.BreadcrumbGoBackToPreviousPage(true);
        }

        /// <summary>
        /// Both conditions are needed: valid data that is unchanged cannot be saved.
        /// </summary>
        private bool CanSave(object param)
        {
            return IsValid && IsDataDirty;
        }
        #endregion
        #endregion

        #region Save machine info
		/// <summary>
		/// The machine is created through AddNcMachine when none exists yet, and it is updated
		/// before its components so that spindle and turret calls receive the stored machine. A
		/// turret is also handled as an INcSpindle elsewhere, so the turret check comes first. A
		/// component whose view model has no backing object is added; otherwise it is updated.
		/// </summary>
		private void SaveMachineInformation()
        {
            IsBusy = true;
			WaitMessage = Resource.SavingMachine;
			var scheduler = System.Threading.Tasks.TaskScheduler.Default;

			var task = new Task(() =>
			{
				if (_machineExt.Machine == null)
				{
					_machineExt.Machine = _ncMachineService.AddNcMachine();
				}

				if (_machineExt.Machine != null)
				{
					_machineExt.Machine.Units = Units;
					_machineExt.Machine.ImageId = _imageId;
					UpdateMachineInfoFromInputs(_machineExt.Machine, Properties);
					_ncMachineService.UpdateNcMachine(_machineExt.Machine);
					foreach (var component in MachineComponents)
					{
						if (component is MachineTurretViewModel)
						{
							//update turret
							var turret = component as MachineTurretViewModel;
							var updatedTurret = MachineHelper.ExtractUpdatedNcTurret(turret, _machineExt.Machine);
							if (turret.Turret == null)
							{
								_ncMachineService.AddTurretToMachine(_machineExt.Machine, updatedTurret);
							}
							else
							{
								_ncMachineService.UpdateTurret(_machineExt.Machine, updatedTurret);
							}
						}
						else if (component is MachineSpindleViewModel)
						{
							//update spindle
							var spindle = component as MachineSpindleViewModel;
							var updatedSpindle = MachineHelper.ExtractUpdatedNcSpindle(spindle, _machineExt.Machine);
							if (spindle.Spindle == null)
							{
								_ncMachineService.AddSpindleToMachine(_machineExt.Machine, updatedSpindle);
							}
							else
							{
								_ncMachineService.UpdateSpindle(_machineExt.Machine, updatedSpindle);
							}
						}
					}
				}
			});

			// If the save faults, only the busy flag is cleared: the completion continuation does
			// not run, so the page stays open with the user's edits.
			task.LogExceptions(() =>
            {
                IsBusy = false;
            });

			// Runs on the default scheduler after a successful save. It replaces the local machine
			// with the copy that has the same Id in the current user's list, then returns to the
			// dispatcher to navigate back. If no match is found, the local instance is kept.
			task.ContinueWith(tk =>
			{
				var machines = _ncMachineService.GetMachinesForCurrentUser().ToList();
				var ncMachine = machines.FirstOrDefault(p => p.Id == _machineExt.Machine.Id);

				if (ncMachine != null)
				{
					_machineExt.Machine = ncMachine;
				}

				IsBusy = false;
				GetDispatcherContext().BeginInvoke(() => { GoToPreviousPage(null); });

			}, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
			task.Start(TaskScheduler);

		}

		/// <summary>
		/// Creates the property dictionary on first use. Each input is keyed by its PropertyId cast
		/// to PropId; a missing key gets a new value from ToObjectPropertyValue, and an existing
		/// value is updated in place. For example, an input with id 5 is added the first time and
		/// updated on later saves.
		/// </summary>
		private void UpdateMachineInfoFromInputs(INcMachine machine,
			IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> properties)
		{
			if (machine.MachineInfo.Properties == null)
			{
				machine.MachineInfo.Properties = new Dictionary<PropId, IObjectPropertyValue>();
			}

			foreach (var p in properties)
			{
				var q = p;

				IObjectPropertyValue value;
				machine.MachineInfo.Properties.TryGetValue((PropId) q.Property.PropertyId, out value);

				if (value == null)
				{
					machine.MachineInfo.Properties.Add((PropId) p.Property.PropertyId, q.ToObjectPropertyValue());
				}
				else
				{
					value.UpdatePropertyValue(p);
				}
			}
		}
        #endregion

        #region Interface implementations

        /// <summary>
        /// A fresh token source is made on each entry so a cancelled earlier load does not block
        /// this one.
        /// </summary>
        public override void Enter(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            LoadMachineGroupsAsync(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// Cancels any pending group load, then releases the lock taken by LockMyMachine, but only
        /// while the session is still logged on.
        /// </summary>
        public override void Leave()
        {
            if (!_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
            }

            // When the program is terminated, the session may no longer exist
            var session = GetSession();
            if (session == null || session.Status == SessionStatus.LoggedOff)
                return;

            var provider = GetProvider<IWorkgroupDataProvider>();
            // In some situations, machine will never be locked, but provider.UnLockMachine cannot tolerate any null parameter
            if (provider != null && _machineExt != null && _machineExt.Machine != null)
            {
                provider.UnLockUserNcMachine(_machineExt.Machine.Id);
            }
        }

        #endregion

        #region Load machine info
        /// <summary>
        /// For a new machine there is nothing to load, and the current units and empty component
        /// list stay as they are. Otherwise the component list is rebuilt, and each spindle becomes
        /// a turret or spindle view model depending on whether it implements INcTurret.
        /// </summary>
        private void LoadMachineInfo_()
        {
            if (_machineExt.Machine == null) return;
            
            _imageId = _machineExt.Machine.ImageId;
            _units = _machineExt.Machine.Units;
            _machineComponents.Clear();
			
            foreach (INcSpindle spindle in _machineExt.Machine.Spindles)
            {
				if (spindle is INcTurret)
				{
					var turretViewModel = CreateTurretViewModel(spindle as INcTurret);
					turretViewModel.PropertyChanged += HandlePropertyChanged;
					_machineComponents.Add(turretViewModel);
				}
				else
				{
					var spindleViewModel = CreateSpindleViewModel(spindle);
					spindleViewModel.PropertyChanged += HandlePropertyChanged;
					_machineComponents.Add(spindleViewModel);
				}
            }
            
			RaisePropertyChanged(() => Units);
			RaisePropertyChanged(() => MachineComponents);
			RaisePropertyChanged(() => ImageUri);
        }
        
        #endregion

        #region Update Method
        
        /// <summary>
        /// Only numeric property view models carry units, so all other property types are left
        /// unchanged.
        /// </summary>
        private void RefreshUnit()
        {
            foreach (var p in Properties)
            {
                if (p is MachiningFeatureNumericPropertyViewModel)
                {
                    (p as MachiningFeatureNumericPropertyViewModel).UpdateParameterUnitInformation(Units);
                }
            }

            foreach (var m in MachineComponents)
            {
                foreach (var p in m.Properties)
                {
                    if (p is MachiningFeatureNumericPropertyViewModel)
                    {
                        (p as MachiningFeatureNumericPropertyViewModel).UpdateParameterUnitInformation(Units);
                    }
                }
            }
        }

        #endregion

        #region Load Data
        /// <summary>
        /// Cancellation is checked only after the service call returns, so the call itself still
        /// runs to the end. A cancelled load yields an empty list, which BuildAllGroups ignores.
        /// The continuation hands the result to the dispatcher, and the busy flag is cleared there.
        /// </summary>
        private void LoadMachineGroupsAsync(CancellationToken token)
        {
            IsBusy = true;
            WaitMessage = Resource.LoadingMachines;
            var scheduler = System.Threading.Tasks.TaskScheduler.Default;

            var task = new Task<IList<IMachiningFeaturePropertyGroupOfProperties>>(() =>
                                                                             {
                                                                                 var groups = _ncMachineService.GetNcMachinePropertyGroups();
                                                                                 if (!token.IsCancellationRequested)
                                                                                 {
                                                                                     return groups;
                                                                                 }
                                                                                 return new List<IMachiningFeaturePropertyGroupOfProperties>();
                                                                             });
                
            task.LogExceptions(() =>
            {
                IsBusy = false;
            });

            task.ContinueWith(p =>
                              {
                                  GetDispatcherContext().BeginInvoke(() =>
                                  {
                                      BuildAllGroups(p.Result);
                                      IsBusy = false;
                                  });
                              }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
            task.Start(TaskScheduler);
        }


        /// <summary>
        /// A null or empty result leaves _groups and every built property unchanged.
        /// </summary>
        private void BuildAllGroups(IList<IMachiningFeaturePropertyGroupOfProperties> groups)
        {
            if (groups != null && groups.Any())
            {
                _groups = groups;
                RefreshGroups();
            }
        }

        
        /// <summary>
        /// Old handlers are detached before the list is replaced, so discarded properties no longer
        /// mark the screen dirty. A new machine gets an empty dictionary and therefore default
        /// values. LoadMachineInfo runs after _groups is set because creating components indexes
        /// into it.
        /// </summary>
        private void RefreshGroups()
        {
            if (_properties != null)
            {
                foreach (var p in _properties)
                {
                    p.PropertyChanged -= HandlePropertyChanged;
                }    
            }
			
			_properties = MachineHelper.CreateBlockProperties(_groups[0], _machineExt.Machine != null ? _machineExt.Machine.MachineInfo.Properties : new Dictionary<PropId, IObjectPropertyValue>(), Units);

            if (_properties != null)
            {
                foreach (var p in _properties)
                {
                    p.PropertyChanged += HandlePropertyChanged;
                }
            }

            RaisePropertyChanged(() => Properties);

            LoadMachineInfo();

            RaisePropertyChanges();
        }

        #endregion

		#region Delete methods
		
		/// <summary>
		/// DeleteNotification is cleared so the removed view model cannot call back here again.
		/// Removing it and detaching its handler happen together under a lock on the collection.
		/// Components that were never saved have no backing object and are only dropped from the
		/// list; persisted ones are also deleted through the service.
		/// </summary>
		private void OnDeleteMachineComponent_(MachineComponentViewModel target)
        {
            if (!ConfirmDeletion(target))
                return;

		    target.DeleteNotification = null;
            lock (MachineComponents)
            {
                MachineComponents.Remove(target);
                target.PropertyChanged -= HandlePropertyChanged;
            }

			if (target is MachineSpindleViewModel)
			{
				var spindle = (target as MachineSpindleViewModel).Spindle;
				if (spindle != null)
				{
					DeleteComponentAsync(spindle);
				}
			}
			else if (target is MachineTurretViewModel)
			{
				var turret = (target as MachineTurretViewModel).Turret;
				if (turret != null)
				{
					DeleteComponentAsync(turret);
				}
			}
  
            RaisePropertyChanges();
        }

        #endregion

        #region Property changed notification
        /// <summary>
        /// Any change from a property or component view model counts as an edit.
        /// </summary>
        private void HandlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsDataDirty = true;
            RaisePropertyChanges();
        }

        /// <summary>
        /// Refreshes everything derived from the inputs: validity, the first error message and the
        /// save command's enabled state.
        /// </summary>
        private void RaisePropertyChanges()
        {
            RaisePropertyChanged(() => IsValid);
            RaisePropertyChanged(() => ErrorMessage);
            SaveCommand.RaiseCanExecuteChanged();
        }
        #endregion

		#region Delete

		/// <summary>
		/// Calls the turret or spindle delete method of the service depending on the type. After
		/// success, the continuation removes any matching view model still in the list, which finds
		/// nothing when the caller has already removed it. A failure only clears the busy flag.
		/// </summary>
		private void DeleteComponentAsync(INcSpindle spindle)
        {
            IsBusy = true;
            WaitMessage = Resource.LoadingMachines;
            var scheduler = System.Threading.Tasks.TaskScheduler.Default;

            var task = new Task(() =>
            {
				if (spindle is INcTurret)
				{
					_ncMachineService.DeleteTurretFromMachine(_machineExt.Machine, spindle as INcTurret);
				}
				else
				{
					_ncMachineService.DeleteSpindleFromMachine(_machineExt.Machine, spindle);
				}
                    
            });

	        task.ContinueWith(p =>
	        {
				if (spindle is INcTurret)
				{
					var turretVm = MachineComponents.OfType<MachineTurretViewModel>().FirstOrDefault(turretItem => turretItem.Turret == spindle);
					if (turretVm != null)
					{
						MachineComponents.Remove(turretVm);
						turretVm.PropertyChanged -= HandlePropertyChanged;
					}
				}
				else
				{
					var spindleVm = MachineComponents.OfType<MachineSpindleViewModel>().FirstOrDefault(spindleItem => spindleItem.Spindle == spindle);
					if (spindleVm != null)
					{
						MachineComponents.Remove(spindleVm);
						spindleVm.PropertyChanged -= HandlePropertyChanged;
					}
				}
	            
				IsBusy = false;
			}, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);

            task.LogExceptions(() =>
            {
                IsBusy = false;
            });
            task.Start(TaskScheduler);
        }

		#endregion
		#region User image
		/// <summary>
		/// Asks for an image path and does nothing if it is empty or whitespace. The upload returns
		/// the new image id. The continuation stores it, marks the data dirty and clears
		/// _imageLoaded, so if the upload returns 42, the next ImageUri read resolves image 42
		/// through ImageHelper.
		/// </summary>
		private void EditMachineImage(object param)
        {
            var imagePath = GetApplicationContext().GetExportedService<IFileSaveAsDialogService>().GetUploadImageFilePath(Resource.EditJobImage);
            var scheduler = System.Threading.Tasks.TaskScheduler.Default;
            if (!imagePath.IsNullOrEmptyOrWhiteSpace())
            {
                IsBusy = true;
                WaitMessage = string.Empty;

				var task = new Task<int>(() => this.GetProvider<IMachinesDataProvider>().UploadImageFile(imagePath));
                task.LogExceptions(() =>
				                   {
				                       IsBusy = false;
				                   });
				task.ContinueWith(tk => 
				{
					_imageId = tk.Result;
					IsDataDirty = true;
					_imageLoaded = false;
					RaisePropertyChanged(() => ImageUri);
					IsBusy = false;
				}, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
				task.Start(TaskScheduler);
            }
        }

        #endregion
        
        #region Spindle
        
		/// <summary>
		/// Uses turret group 2; a null turret gets an empty dictionary and therefore default
		/// values. The delete callback lets the view model ask this screen to remove it.
		/// </summary>
		private MachineTurretViewModel CreateTurretViewModel(INcTurret turret)
		{
			var viewModel = new MachineTurretViewModel(turret);
			viewModel.UpdateProperties(_groups[2], turret != null ? turret.Properties : new Dictionary<PropId, IObjectPropertyValue>(), Units);
			viewModel.DeleteNotification = OnDeleteMachineComponent;
			return viewModel;           
		}

		/// <summary>
		/// Uses spindle group 1, with the same null handling and delete callback as
		/// CreateTurretViewModel.
		/// </summary>
		private MachineSpindleViewModel CreateSpindleViewModel(INcSpindle spindle)
        {
            var viewModel = new MachineSpindleViewModel(spindle);
            viewModel.UpdateProperties(_groups[1], spindle != null ? spindle.Properties : new Dictionary<PropId, IObjectPropertyValue>(), Units);
            viewModel.DeleteNotification = OnDeleteMachineComponent;
			return viewModel;
		}

        /// <summary>
        /// Puts the component's name into the confirmation text and returns the user's answer;
        /// false makes the delete a no-op.
        /// </summary>
        private bool ConfirmDeletion(MachineComponentViewModel component)
        {
            var confirmMessage = String.Format(Resource.AreYouSureComponentDelete, component.ComponentName);
            var confirmCaption = Resource.DeleteSpindle;
            return MessageHelper.ConfirmUserRequest(confirmMessage, confirmCaption);
        }

	    /// <summary>
	    /// Does nothing when there is no provider or no saved machine; Leave releases the lock
	    /// under the same conditions.
	    /// </summary>
	    public void LockMyMachine()
	    {
	        var provider = GetProvider<IWorkgroupDataProvider>();
			if (provider != null && _machineExt!=null && _machineExt.Machine!=null)
			{
				provider.LockUserNcMachine(_machineExt.Machine.Id);
			}
	    }
        
        #endregion

        #endregion
    }
}

/*
 * Builds the bindable model for the job editing tab. A job is supplied directly, through a task,
 * or already wrapped in a JobInformationViewModel. It is made the user's current job, and its info
 * is copied into the nested Model, which tracks the wrapped view model's changes to rebuild the
 * machine description and offers a task-panel menu of send, download and export commands. Save
 * writes edited title, description and material back through the user after any pending image
 * update; Close and CopyJob both go through Save. Building a model also generates and publishes a
 * navigation bar for the job.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Interface.ApplicationData;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.Data;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Enumerations.Constants;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.WPFControls.Converters;
using MiviNor._Stubs;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using FilterGroup = MiviNor.DataContracts.Filters.FilterGroup;
using FilterInformation = MiviNor.Data.FilterInformation;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
    public class EditJobTabPresenter
    {
        public const int JobImageMaxHeight = 1000;
        public const int JobImageMaxWidth = 1000;

        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IWorkpieceMaterialService _workpieceMaterialService;
        private readonly IUser _user;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public EditJobTabPresenter(IWorkflowAggregator workflowAggregator, IWorkpieceMaterialService workpieceMaterialService, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _navigationBarModelProducer = navigationBarModelProducer;
            _workflowAggregator = workflowAggregator;
            _workpieceMaterialService = workpieceMaterialService;
            _user = user;
        }

        /// <summary>
        /// Runs the synchronous CreateModel on a task started through TaskHelper, so a null job
        /// gives a task whose result is null rather than a fault.
        /// </summary>
        public Task<Model> CreateModelAsync(IJob job)
        {
            return TaskHelper.StartNewFromCreateModel(() =>
            {
                return CreateModel(job);
            });
        }

        /// <summary>
        /// The continuation is created without options, so it runs whatever the outcome of jobTask;
        /// reading x.Result on a faulted or cancelled task throws, and the returned task then
        /// faults instead of producing a model.
        /// </summary>
        public Task<Model> CreateModelAsync(Task<IJob> jobTask)
        {
            return jobTask.ContinueWith(x =>
            {
                return CreateModel(x.Result);
            });
        }

        /// <summary>
        /// Returns null for a null job without touching the current job; otherwise it builds the
        /// view model and hands off to the public overload, which does the navigation and event
        /// work.
        /// </summary>
        private Model CreateModel(IJob job)
        {
            if (job == null)
            {
                return null;
            }

            // The current job is replaced here, before the view model or Model exists, so it stays
            // changed even if the construction below throws.
            _workflowAggregator.User.CurrentJob = job;

            // job.Info is wrapped in a JobInfoEdit, and the NC machine service is resolved from
            // the container on every call rather than injected.
            JobInformationViewModel view_model = new JobInformationViewModel(_workflowAggregator.ApplicationContext, job, new JobInfoEdit(job.Info), _workpieceMaterialService, _workflowAggregator.Container.Resolve<INcMachineService>());

            return CreateModel(view_model);
        }

        /// <summary>
        /// Public so callers holding an existing view model can skip CreateModel(IJob); the job is
        /// read back from the view model's __job.
        /// </summary>
        public Model CreateModel(JobInformationViewModel dalModel)
        {
            var job = dalModel.__job;
            Logger.Log.Info("Edit Job, JobID: {0}", job.Info.Id);

            var navigationBarModel = _navigationBarModelProducer.GenerateNavigation(job);

            // The initializer assigns Job again with the same reference the constructor already
            // stored from the job argument.
            var model = new Model(_user, job, _workflowAggregator, dalModel)
            {
                NavigationBarModel = navigationBarModel,
                Job = job
            };

            // PublishAsync is not awaited, so subscribers may handle the navigation update after
            // this method has returned the model.
            EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(model, navigationBarModel));

            return model;
        }

        /// <summary>
        /// Exposes the job's info as plain properties for binding and persists user edits on Save;
        /// most properties are set once in the constructor and do not raise change notifications.
        /// </summary>
        public class Model : ModelBase, IEditJobSplitViewMainViewModel, IJobInfoExtended, IModelWithDalViewModel
        {
            public NavigationBarModel NavigationBarModel { get; set; }

            /// <summary>
            /// Binding expression string evaluated against this model, combining two DalModel flags
            /// to decide whether a shared-job image is shown.
            /// </summary>
            public const string SharedImageVisibleBinding = "DalModel.IsShared && DalModel.IsWorkGroupFeatureAvailable";

            private readonly IUser _user;

            private IMaterial _material;

            private IJob _job;

            private readonly IWorkflowAggregator _workflowAggregator;

            /// <summary>
            /// Holds the task from the most recent UpdateImageAsync call so Save can chain the job
            /// update after it; null until an image is changed.
            /// </summary>
            private Task _updateImageTask;

            /// <summary>
            /// Caches the save started by the first Close, so later Close calls return the same
            /// task and the job is saved at most once through Close.
            /// </summary>
            private Task _closeTask;

            public IJob Job
            {
                get { return _job; }
                set { _job = value; }
            }

            public JobInformationViewModel DalModel { get; private set; }

            /// <summary>
            /// Subscribes to DalModel before anything else, so view model changes raised while the
            /// remaining fields are being filled are already routed to DalPropertyChanged.
            /// </summary>
            public Model(IUser user, IJob job, IWorkflowAggregator workflowAggregator, JobInformationViewModel dalModel)
            {
                Job = job;
                DalModel = dalModel;
                SubscribeToDalModelPropertyChanged(DalModel);

                _user = user;

                var jobInfo = job.Info;
                _workflowAggregator = workflowAggregator;

                // Simulates a SelectedMachine change on the view model so SelectedMachine is built
                // once at construction; the name matches the one checked in DalPropertyChanged.
                DalPropertyChanged(null, new PropertyChangedEventArgs(nameof(SelectedMachine)));

                var converter = new UtcToLocalDateTimeConverter();

                DateCreated = jobInfo.DateCreated;
                DateModified = jobInfo.DateModified;
                CreatedBy = jobInfo.CreatedBy;
                ModifiedBy = jobInfo.ModifiedBy;
                IsActive = jobInfo.IsActive;
                Id = jobInfo.Id;
                ImageId = jobInfo.ImageId;
                Title = jobInfo.Title;
                Number = jobInfo.Number;
                Description = jobInfo.Description;
                // Each message becomes local time, " - ", then the text, in the reverse of the
                // source order, joined by newlines; for messages A then B the thread reads B's
                // line above A's, and a null list gives an empty string.
                JobThread =
                    string.Join(Environment.NewLine,
                        jobInfo.SendJobMessages?.Select(x => $"{converter.Convert(x.CreatedUtc, null, null, null)} - {x.Message}").Reverse() ??
                        Array.Empty<string>());
                IsJobThreadVisible = dalModel.IsJobThreadVisible;
                MaterialGroup = jobInfo.MaterialGroup;
                MaterialDescription = jobInfo.MaterialDescription;
                Owner = jobInfo.Owner;
                Machine = jobInfo.Machine;
                // Goes through the Material setter, which writes the value into DalModel.JobInfo,
                // substitutes an empty material for null and fills the Material* properties.
                Material = jobInfo.Material;
                Brands = jobInfo.Brands;
                ParentFolderId = jobInfo.ParentFolderId;
                
                // Three buttons for the task panel: send a copy, download a report through a
                // submenu, and export the job.
                Menu = new List<ButtonWithImageModel>()
                {
                    new ButtonWithImageModel("/Icons/FromDesktop/sendjob.png", Resource.SendCopyTo, () =>
                    {
                        dalModel.SendCopyToCommand.Execute(null);
                        return TaskHelper.CompletedTask;
                    }){Enabled = true},
                    new ButtonWithImageModel("/Icons/FromDesktop/download.png", Resource.DownloadReport, null)
                    {
                        GetSubmenuItems = () =>
                        {
                            // The download command is executed every time the submenu is
                            // requested, before MenuItems is read; a null MenuItems list yields a
                            // null submenu.
                            dalModel.DownloadReportCommand.Execute(null);
                            if (dalModel.MenuItems == null)
                            {
                                return null;
                            }

                            return dalModel.MenuItems.Select(x =>
                                    new TaskPanelSubmenuItem(x.Name, x.Image.Url, obj =>
                                    {
                                        // Exceptions from a single download item are logged and
                                        // swallowed, and the item still reports a completed task.
                                        try
                                        {
                                            x.SelectedCommand.Execute(null);
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Log.Error("Error downloading model {0}", e);
                                        }
                                        return TaskHelper.CompletedTask;
                                    }))
                                .ToList();
                        },
                        Enabled = true
                    }, new ButtonWithImageModel("/Icons/FromDesktop/exporttofile.png", Resource.ExportJob, () =>
                    {
                        // The wait message is set before the export command runs, and the view
                        // model's ExecuteAsyncTask is copied from its context afterwards.
                        DalModel.WaitMessage = Resource.ExportingJobWaitMessage;
                        dalModel.ExportJobCommand.Execute(null);
                        dalModel.ExecuteAsyncTask = dalModel.__viewModelContext.ExecuteAsyncTask;
                        return TaskHelper.CompletedTask;
                    }){Enabled = true}
                };
                this.LockInfo = jobInfo.LockInfo;
                this.IsOwnedByCurrentUser = jobInfo.IsOwnedByCurrentUser;
                CompatibilityVersion = jobInfo.CompatibilityVersion;
            }

            /// <summary>
            /// A SelectedMachine change always rebuilds the machine; a Components change does so
            /// only while the model is not busy.
            /// </summary>
            protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                base.DalPropertyChanged(sender, args);
                
                if (args.PropertyName == nameof(DalModel.SelectedMachine))
                {
                    RecreateMachine();
                }

                if (args.PropertyName == nameof(DalModel.Components) && !IsBusy)
                {
                    RecreateMachine();
                }
            }

            private void RecreateMachine()
            {
                // Yields null when there is no selected machine or it has no MachineExt; otherwise
                // wraps it with the current components as a job machine.
                SelectedMachine = DalModel.SelectedMachine == null || DalModel.SelectedMachine.MachineExt == null ? null :
                    new MachineInfo(DalModel.SelectedMachine, DalModel.Components, MachineInfo.Kind.JobMachine);
            }

            private MachineInfo _selectedMachine;

            public MachineInfo SelectedMachine
            {
                get { return _selectedMachine; }
                // Every assignment sets the loading wait message and raises a change notification,
                // even when the new value equals the old one.
                private set
                {
                    DalModel.WaitMessage = Resource.LoadingJobInformation;
                    _selectedMachine = value;
                    OnPropertyChanged(nameof(SelectedMachine));
                }
            }

            public string ImagePath
            {
                get
                {
                    // Computed through the jobs extension on each read; nothing raises a change
                    // notification for it, including after UpdateImageAsync changes ImageId.
                    return CommonMobile.DalExtensions.JobsExtensions.ImagePath(this);
                }
            }

            public int ParentFolderId { get; }

            
            public DateTime DateCreated { get; set; }

            public DateTime DateModified { get; set; } 

            public string CreatedBy { get; set; } 

            public string ModifiedBy { get; set; } 

            public bool? IsActive { get; set; } 

            public long Id { get; set; } 

            public int ImageId { get; set; } 

            public string Title { get; set; } 

            public string Number { get; set; } 

            public string Description { get; set; } 

            public string JobThread { get; set; } 

            public bool IsJobThreadVisible { get; set; } 

            public string MaterialGroup { get; set; } 

            public string MaterialDescription { get; set; } 

            public int? MaterialId { get; private set; }

            public string MaterialStandard { get; private set; }

            public Brand? MaterialBrand { get; private set; } 

            public string MaterialName { get; private set; }

            public List<Brand> Brands { get; private set; } 

            public String CompatibilityVersion { get; private set; }
            
            public List<ISendJobMessage> SendJobMessages { get; private set; } 
            
            public IUser Owner { get; set; } 
            
            public IMachine Machine { get; set; } 
            
            // Fields needed for the task panel
            public IList<ButtonWithImageModel> Menu { get; private set; }

            /// <summary>
            /// The getter reads DalModel.JobInfo rather than _material, so the value seen by
            /// readers is whatever the view model currently holds.
            /// </summary>
            public IMaterial Material
            {
                get { return DalModel.JobInfo.Material; }
                set
                {
                    // A null value is replaced by a material whose name and description are empty
                    // strings, so the property copies below never dereference null.
                    _material = value ?? new Data.Material(new MaterialInfo(string.Empty, string.Empty));
                    DalModel.JobInfo.Material = _material;

                    MaterialId = _material.Info.Id;
                    MaterialDescription = _material.Info.Description;
                    MaterialName = _material.Info.Name;
                    MaterialGroup = _material.Info.GroupName;
                    MaterialBrand = _material.Info.Brand;
                    MaterialStandard = _material.Info.Standard;
                }
            }

            /// <summary>
            /// Returns a single expanded filter group in inch units whose only filter is the given
            /// workpiece material, preselected; brands outside the four listed get null. Both brand
            /// and material.Info are dereferenced, so neither may be null.
            /// </summary>
            public static GroupedFilters GenerateFiltersWithMaterial(ClientBrandingItem brand, IMaterial material)
            {
                if (brand.Brand == Brand.IxriVik || brand.Brand == Brand.Dalnovel || brand.Brand == Brand.GTD || brand.Brand == Brand.Officej2j)
                {
                    var groupedFilter = new GroupedFilters(new List<IFilterGroup<IUnitsBasedFilter>>
                        {
                            new FilterGroup
                            {
                                // The group name depends on the brand: GTD uses "Main", Officej2j
                                // uses "Application", and the two remaining brands use "Zenrolin
                                // Select".
                                GroupName = brand.Brand == Brand.GTD ? "Main" : (brand.Brand == Brand.Officej2j ? "Application" : "Zenrolin Select"),
                                IsExpanded = true,
                                Filters = new List<IFilterInformation<IUnitsBasedFilter>>()
                            }
                        },
                        Units.Inch);

                    var selectionType = FilterSelectType.MultipleSelection;
                    var filterType = PropertySpecialType.WorkpieceMaterialFilter;
                    var materialsList = new List<IFilterBase>();
                    // The selectable list holds exactly one entry, the passed material shown by
                    // its description, and the filter itself is marked selected.
                    materialsList.Add(new FilterStringValueDescriptionPairsWorkpieceMaterial("Workpiece Material", PropId.WorkpieceMaterial,
                        new BindingList<ISelectableObject<IObjectDisplayInfo<IMaterialInfo>>>()
                        {
                            new SelectableObject<IObjectDisplayInfo<IMaterialInfo>>(new ObjectDisplayInfo<IMaterialInfo>(material.Info, material.Info.Description, 0))
                        }, FilterSelectType.MultipleSelection, true, false, true) {IsSelected = true});

                    var materialFilter = new FilterInformation(selectionType, filterType, materialsList, true, false, false, true);

                    // The group list was built with one element, so index 0 is the group created
                    // above.
                    groupedFilter[0].Filters.Add(materialFilter);

                    return groupedFilter;
                }

                return null;
            }

            public Action ViewToolsClick { get; internal set; }

            /// <summary>
            /// Runs ChangeImage on a thread-pool task and then copies the job's new ImageId; each
            /// call replaces the stored task, and Save chains only after the latest one.
            /// </summary>
            public Task UpdateImageAsync(string imagePath)
            {
                _updateImageTask = Task.Factory.StartNew(() =>
                {
                    _job.ChangeImage(imagePath);
                    ImageId = _job.Info.ImageId;
                });
                return _updateImageTask;
            }

            public Task Save()
            {
                var saveImageTask = _updateImageTask ?? TaskHelper.CompletedTask;

                // Null title and description are turned into empty strings on both sides, so null
                // against "" is not treated as an edit; with Title null and Job.Info.Title "",
                // both become "" and only a material change would still trigger a save.
                Title = Title ?? "";
                Description = Description ?? "";
                var title = Job.Info.Title ?? "";
                var description = Job.Info.Description ?? "";
                // materialMayHaveChanged starts true and is cleared only when both materials
                // exist and their description and group name match, so a true value means
                // "save needed" and also covers either material or its Info being null.
                var materialMayHaveChanged = true;
                if (Material != null && Job.Info.Material != null &&
                    Material.Info != null && Job.Info.Material.Info != null)
                {
                    if (Material.Info.Description == Job.Info.Material.Info.Description &&
                        Material.Info.GroupName == Job.Info.Material.Info.GroupName)
                    {
                        materialMayHaveChanged = false;
                    }
                }

                if ((Title != title || Description != description) ||
                    materialMayHaveChanged)
                {
                    // The continuation has no options, so the job update runs even if the image
                    // task faulted; this model is passed to UpdateJob as the source of the edited
                    // values.
                    return saveImageTask.ContinueWith(x =>
                    {
                        try
                        {
                            _user.UpdateJob(_job, this);
                            _workflowAggregator.Activity.ApplicationActions.RefreshNavigationHistory();
                        }
                        // Don't let an error updating the job prevent navigation.  What if we have a busted API instance?  How will they exit?
                        catch (Exception e)
                        {
                            Logger.Log.Error("SaveJob failed (job could be deleted){0}", e);
                        }
                    });
                }

                // With nothing changed, the caller still waits for any pending image update.
                return saveImageTask;
            }

            /// <summary>
            /// The copy and the switch to the job list run only after Save's task completes;
            /// exceptions from CopyJob surface on the returned task, and the screen change is
            /// marshalled to the UI thread.
            /// </summary>
            public Task CopyJob()
            {
                return Save().ContinueWith(x =>
                {
                    _user.CopyJob(_job);
                    TaskHelper.InvokeOnUIThread(() => _workflowAggregator.ShowJobListScreen());
                });
            }

            /// <summary>
            /// base.Close runs on every call, but the save runs only on the first, because the
            /// cached task is reused afterwards.
            /// </summary>
            public override Task Close()
            {
                base.Close();
                return _closeTask ?? (_closeTask = Save());
            }

            public bool? IsShared => DalModel.IsShared;
            
            public ILockInfo LockInfo { get; private set; }

            public bool? IsOwnedByCurrentUser { get; private set; }

            /// <summary>
            /// Explicit implementation so the interface exposes the same view model as DalModel
            /// under its own name.
            /// </summary>
            IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalModel;
        }
    }
}

/*
 * Builds the model behind a job's machine tab and keeps it in step with its view model.
 * CreateModelAsync wraps a JobMachineViewModel around the job and the NC machine service,
 * publishes a navigation-bar update for the new model, calls Enter on the view model and returns
 * an already completed task. The nested Model subscribes to the view model's PropertyChanged and
 * reacts to three property names. A Components change rebuilds MachineInfo, or clears it when the
 * selected machine is not valid. A SelectedMachine change re-checks whether the edit button is
 * enabled, and an ExecuteAsyncTask change copies the loading task. MachineInfoItem and
 * MachineInfoPropety are plain holders for a titled list of name, value and units rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Job;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// Only view for MachineTabPresenter.cs
    /// </summary>
    public class MachineInfoItem
    {
        public string Title { get; set; }
        public List<MachineInfoPropety> Properties { get; set; }
        /// <summary>
        /// The list is created here, so Properties is non-null after either constructor unless it
        /// is reassigned later.
        /// </summary>
        public MachineInfoItem()
        {
            Properties = new List<MachineInfoPropety>();
        }
        public MachineInfoItem(string title) : this()
        {
            Title = title;
        }
    }
    public class MachineInfoPropety
    {
        public MachineInfoPropety(string name, string value, string units = null)
        {
            Name = name;
            Value = value;
            Units = units;
        }
        /// <summary>
        /// Numbers are formatted with the current culture, so 1.5 becomes "1.5" under en-US but
        /// "1,5" under de-DE.
        /// </summary>
        public MachineInfoPropety(string name, int value, string units = null) : this(name, value.ToString(CultureInfo.CurrentCulture), units) { }
        public MachineInfoPropety(string name, double value, string units = null) : this(name, value.ToString(CultureInfo.CurrentCulture), units) { }
        public MachineInfoPropety(string name, decimal value, string units = null) : this(name, value.ToString(CultureInfo.CurrentCulture), units) { }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Units { get; set; }
    }

    public class MachineTabPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly Client.Infrastructure.Controllers.NcMachineController _machineController;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public MachineTabPresenter(IWorkflowAggregator workflowAggregator,
                                   Client.Infrastructure.Controllers.NcMachineController machineController,
                                   NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _machineController       = machineController;
            _navigationBarModelProducer = navigationBarModelProducer;
        }



        public Task<Model> CreateModelAsync(IJob job)
        {
            // The Model constructor attaches its PropertyChanged handler here, before Enter runs
            // below, so any property changes raised during Enter reach the handler.
            var model = new Model(new JobMachineViewModel(_workflowAggregator.ApplicationContext, job, _machineController.GetNcMachineService()), _workflowAggregator);

            var nav = _navigationBarModelProducer.GenerateNavigation(job);
            // The navigation event carries the new model together with the navigation generated
            // for this job, and is published before the view model is entered.
            CommonMobile.EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(model, nav));
            model.ViewModel.Enter(null);

            
            // All the work above is synchronous, so the result is wrapped in an already completed
            // task.
            return TaskHelper.FromResult(model);
        }


        /// <summary>
        /// MVVM Pattern Model
        /// </summary>
        /// <remarks>
        /// MVVM - this member should do as little code as possible. Logic and logic supporting members should
        /// reside in either the ViewModel or the Presenter.
        /// </remarks>

        public class Model : ModelBase, IModel, IEditJobSplitViewMainViewModel, ISplitViewMainViewModel, IModelWithDalViewModel
        {
            /// <summary>
            /// ViewModelOnPropertyChanged compares event names against these exact strings. They
            /// must match the names the view model raises; otherwise the matching branch never
            /// runs.
            /// </summary>
            private static string _selectedMachinePropertyName = "SelectedMachine";
            private static string _componentsPropertyName = "Components";
            private static string _loadingTaskPropertyName = "ExecuteAsyncTask";
            public List<ButtonWithImageModel> Menu { get; internal set; }
            public JobMachineViewModel ViewModel { get; set; }
            public NavigationBarModel NavigationBarModel { get; internal set; }

            private readonly IWorkflowAggregator _workflowAggregator;
            private MachineInfo _machineInfo;
            private bool _isMachineInfoVisible;
            public ButtonWithImageModel EditButton { get; set; }


            public Model(JobMachineViewModel viewModel, IWorkflowAggregator workflowAggregator)
            {
                _workflowAggregator = workflowAggregator;
                ViewModel           = viewModel;
                ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
                // The button starts disabled and is enabled only when a SelectedMachine change
                // makes EditCommand executable. Its action starts EditMachine without awaiting it
                // and returns a completed task at once, while the edit keeps running.
                EditButton = new ButtonWithImageModel("/Icons/FromDesktop/edit.png", Resource.Edit, () =>
                {
                    EditMachine();
                    return TaskHelper.CompletedTask;
                })
                {Enabled = false};

                Menu = new List<ButtonWithImageModel> {EditButton};
            }

            public async Task EditMachine()
            {

                // Clears the user's active machine pointer before the edit command runs.
                _workflowAggregator.User.MachineCollectionPointer.ActiveMachine = null;
                ViewModel.EditCommand.Execute(null);
                // The wait message and task are copied from the view model right after the command
                // executes, so the loading state reflects the task that command started. When the
                // command leaves no task, nothing is awaited.
                LoadingMessage = ViewModel.WaitMessage;
                LoadingTask = ViewModel.ExecuteAsyncTask;
                if (ViewModel.ExecuteAsyncTask != null)
                {
                    await ViewModel.ExecuteAsyncTask;
                }

            }

            private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == _componentsPropertyName)
                {
                    // MachineInfo is built from the selected machine and its components only when
                    // that selection is valid; otherwise it is null, and the visibility flag below
                    // follows that result.
                    MachineInfo = ViewModel.IsSelectedMachineValid
                        ? new MachineInfo(ViewModel.SelectedMachine, ViewModel.Components, MachineInfo.Kind.MachineList)
                        : null;
                    IsMachineInfoVisible = MachineInfo != null;
                }
                else if (e.PropertyName == _selectedMachinePropertyName)
                {
                    // CanExecute is asked with a null parameter, matching the null passed to
                    // Execute in EditMachine.
                    EditButton.Enabled = ViewModel.EditCommand.CanExecute(null);
                }
                else if (e.PropertyName == _loadingTaskPropertyName)
                {
                    // Keeps LoadingTask in step when the view model replaces its running task
                    // outside EditMachine.
                    LoadingTask = ViewModel.ExecuteAsyncTask;
                }
            }

            public MachineInfo MachineInfo
            {
                get { return _machineInfo; }
                set
                {
                    // Assigning the value already held raises no notification, which avoids
                    // redundant UI updates.
                    if (_machineInfo == value) { return; }
                    _machineInfo = value;
                    OnPropertyChanged();
                }
            }


            public bool IsMachineInfoVisible
            {
                    get { return _isMachineInfoVisible; }
                    set
                    {
                            // Same guard as MachineInfo: notifications fire only when the flag
                            // actually changes.
                            if (_isMachineInfoVisible == value) { return; }
                            _isMachineInfoVisible = value;
                            OnPropertyChanged();
                    }
            }


            //****************************************************************
            //Interface Properties
            //****************************************************************
            public _Stubs.IAsyncEnabledViewModel DalViewModel { get { return ViewModel; } }
        }
    }
}

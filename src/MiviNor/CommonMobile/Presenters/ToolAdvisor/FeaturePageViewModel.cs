/*
 * Adapts one machining feature page view model for the mobile UI, exposing its title, image,
 * units, error message and the property groups built by FeaturePagePresenter. It listens to the
 * view model's PropertyChanged: validity toggles the model's Continue button, while error and
 * active-property changes are re-announced. It also listens to each group's ActivePropertyChanged
 * to track ActiveProperty and set the view model's SelectedGroup. ChangeUnits rebuilds the groups
 * on a background task, and assigning CuttingOptionsGroups starts editing the first property of
 * the first group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.Core.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models;
using MiviNor.Common.Helpers;
using TaskHelper = MiviNor.CommonMobile.Helpers.TaskHelper;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeaturePageViewModel : NotifyPropertyChangedBase, IModel, IDisposable
    {
        private readonly MachiningFeaturePageViewModel _viewModel;
        private readonly FeaturePagePresenter. Model _model;
        private readonly FeaturePagePresenter _featurePagePresenter;
        /// <summary>
        /// Property names are extracted once from expressions and compared against incoming
        /// PropertyChanged names in ViewModelOnPropertyChanged.
        /// </summary>
        private static readonly string IsValidPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningFeaturePageViewModel, bool>>)(x => x.IsValid));
        private static readonly string ErrorMessagePropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningFeaturePageViewModel, string>>)(x => x.ErrorMessage));
        private static readonly string ActivePropertyPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningFeaturePageViewModel, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>>)(x => x.ActiveProperty));
        private FeaturePagePropertyGroup _machineOptionsGroup;
        private IList<FeaturePagePropertyGroup> _cuttingOptionsGroups;

        public MachiningFeaturePageViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// Leaves _model and _featurePagePresenter null and attaches no change handler. ChangeUnits
        /// and Dispose use those fields and need the public constructor.
        /// </summary>
        internal FeaturePageViewModel()
        {
            _viewModel = new MachiningFeaturePageViewModel(null, null);
        }

        public FeaturePageViewModel(MachiningFeaturePageViewModel viewModel, FeaturePagePresenter.Model model, IWorkflowAggregator workflowAggregator, IToolAssembly toolAssembly, FeaturePagePresenter featurePagePresenter)
        {
            _viewModel = viewModel;
            _model = model;
            _featurePagePresenter = featurePagePresenter;
            Title = viewModel.FeatureName;
            Image = Client.Infrastructure.Converters.AsyncAdvisorImageConverterHelper.GetImagePath(viewModel.ImageId).UriToMobileImagePath();
            Description = Resource.PleaseEnterFeatureParameters;


            // The first delegate attaches the change handler to the view model and the second
            // detaches it.
            this.SetPropertyChangedHandler(
                e => viewModel.PropertyChanged += e,
                e => viewModel.PropertyChanged -= e,
                (host, sender, e) => host.ViewModelOnPropertyChanged(sender, e));
        }

        /// <summary>
        /// IsValid drives ContinueButton.Enabled directly. An ActiveProperty change re-announces
        /// ErrorMessage as well as ActivePropertyInformation. Any other property name is ignored.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var propertyname = propertyChangedEventArgs.PropertyName;
            if (propertyname == IsValidPropertyName)
            {
                _model.ContinueButton.Enabled = _viewModel.IsValid;
            }
            else if (propertyname == ErrorMessagePropertyName)
            {
                OnPropertyChanged(nameof(ErrorMessage));
            }
            else if (propertyname == ActivePropertyPropertyName)
            {
                OnPropertyChanged(nameof(ErrorMessage));
                OnPropertyChanged(nameof(ActivePropertyInformation));
            }
        }

        public NavigationBarModel NavigationBarModel { get; internal set; }

        public string Title { get; internal set; }

        public string Image { get; internal set; }

        public string Description { get; internal set; }

        /// <summary>
        /// Units of measure that will be used as input units for features. Please use ChangeUnits() function to change units
        /// </summary>
        public Enumerations.Constants.Units Units
        {
            get
            {
                return _viewModel.Units;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _viewModel.ErrorMessage;
            }
        }

        /// <summary>
        /// Builds a new block from ActiveProperty on every read and returns null when no property
        /// is active. The image path goes through the same converter as the page Image.
        /// </summary>
        public FeaturePagePresenter.PropertyInformationBlock ActivePropertyInformation
        {
            get
            {
                var property = ActiveProperty;
                if (property == null)
                    return null;
                return new FeaturePagePresenter.PropertyInformationBlock
                {
                    Title = property.Caption,
                    Description = property.Description,
                    Image = Client.Infrastructure.Converters.AsyncAdvisorImageConverterHelper.GetImagePath(property.ImageId).UriToMobileImagePath()
                };
            }
        }

        /// <summary>
        /// Runs on a Task.Factory thread. It sets the units first, then rebuilds the cutting groups
        /// before the machine group. Any exception is caught and stored on _model.ExceptionMessage,
        /// so the returned task completes without a fault.
        /// </summary>
        public Task ChangeUnits(Enumerations.Constants.Units unit)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    _viewModel.Units = unit;
                    CuttingOptionsGroups = _featurePagePresenter.CreateCuttingGroups(_viewModel);
                    MachineOptionsGroup = _featurePagePresenter.CreatePageMachineGroup(_viewModel.MachineOptionViewModel);
                }
                catch (Exception e)
                {
                    _model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(e);
                }
            });
        }

        /// <summary>
        /// Set only by GroupOnActivePropertyChanged, in response to a group reporting that editing
        /// started.
        /// </summary>
        protected IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> ActiveProperty { get; set; }

        public FeaturePagePropertyGroup MachineOptionsGroup
        {
            get { return _machineOptionsGroup; }
            // Moves the ActivePropertyChanged subscription from the old group to the new one;
            // either may be null.
            internal set
            {
                if (_machineOptionsGroup != null)
                {
                    _machineOptionsGroup.ActivePropertyChanged -= GroupOnActivePropertyChanged;
                }
                _machineOptionsGroup = value;
                if (_machineOptionsGroup != null)
                {
                    _machineOptionsGroup.ActivePropertyChanged += GroupOnActivePropertyChanged;
                }
            }
        }

        public IList<FeaturePagePropertyGroup> CuttingOptionsGroups
        {
            get { return _cuttingOptionsGroups; }
            // Handlers are detached from the old groups before the new ones are attached. The
            // first property of the first group is then put into editing; an empty list, or a
            // first group with no properties, skips that step.
            internal set
            {
                if (_cuttingOptionsGroups != null)
                {
                    foreach (var featurePagePropertyGroup in _cuttingOptionsGroups)
                    {
                        if (featurePagePropertyGroup != null)
                        {
                            featurePagePropertyGroup.ActivePropertyChanged -= GroupOnActivePropertyChanged;
                        }
                    }
                }
                _cuttingOptionsGroups = value;
                if (_cuttingOptionsGroups != null)
                {
                    foreach (var featurePagePropertyGroup in _cuttingOptionsGroups)
                    {
                        featurePagePropertyGroup.ActivePropertyChanged += GroupOnActivePropertyChanged;
                    }

                    var unit = _cuttingOptionsGroups.FirstOrDefault();
                    if (unit != null)
                    {
                        // Properties is in flattened order, so this is the first top-level
                        // property of the group.
                        var editable = unit.Properties.FirstOrDefault();
                        if (editable != null)
                        {
                            editable.StartEditing();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Without machine options, the cutting list itself is returned. With them, a new list is
        /// built with the machine group at index 0; for example, cutting [C1, C2] gives [M, C1,
        /// C2].
        /// </summary>
        public IEnumerable<FeaturePagePropertyGroup> Groups
        {
            get
            {
                if (!_viewModel.ShowMachineOptions)
                    return _cuttingOptionsGroups;
                var groups = new List<FeaturePagePropertyGroup>(_cuttingOptionsGroups);
                groups.Insert(0, _machineOptionsGroup);
                return groups;
            }
        }

        /// <summary>
        /// Stores the property and marks the group's underlying view model group as selected, then
        /// raises three notifications so views showing the property's information or error refresh.
        /// </summary>
        private void GroupOnActivePropertyChanged(FeaturePagePropertyGroup group, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property)
        {
            ActiveProperty = property;
            _viewModel.SelectedGroup = group.Group;
            OnPropertyChanged(nameof(ActivePropertyInformation));
            OnPropertyChanged(nameof(ActiveProperty));
            OnPropertyChanged(nameof(ErrorMessage));
        }

        /// <summary>
        /// Runs ContinueCommand synchronously on the caller's thread and returns an already
        /// completed task.
        /// </summary>
        public Task Continue()
        {
            _viewModel.ContinueCommand.Execute(null);
            return TaskHelper.CompletedTask;
        }

        public void Dispose()
        {
            _featurePagePresenter.Dispose();
        }
    }
}

using System.Collections.Generic;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Interfaces.Machining;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// One operation of a machining sequence and the content its view shows: a wait screen
    /// while it is evaluated, then the ranked assemblies or a message. An operation may spawn a
    /// follow-up operation for the precondition of its result.
    /// </summary>
    public class MachiningOperationViewModel : ViewModel<IMachiningOperationView>
    {
        private object _content = new WaitViewModel();
        private int _resultCount;
        private string _resultMessage = string.Empty;
        private PreAssemblyViewModel _selectedAssembly;
        private SimpleCommand _resultsOptionCommand;

        /// <summary>
        /// Raised when the user picks another assembly, so the operations that follow from the
        /// previous pick must be calculated again.
        /// </summary>
        public event PreconditionRecalculationHandler RecalculationRequired;

        public MachiningOperationViewModel(IMachiningOperationView view, IToolSelectorOperation operation, string featureName,
            long featureId, Dictionary<string, string> featureParameters)
            : base(view)
        {
            OperationData = new MachiningFeatureOperationData(operation, featureId, featureName, featureParameters);
        }

        /// <summary>
        /// Operation generated for a precondition; its feature id and parameters come later with
        /// the evaluated precondition rule.
        /// </summary>
        public MachiningOperationViewModel(IMachiningOperationView view, ToolSelectorOperationExt operation, string precondition)
            : this(view, operation, precondition, 0L, new Dictionary<string, string>())
        {
        }

        public IMachiningFeatureOperationData OperationData { get; private set; }

        public string OperationName => OperationData.Operation.OperationName;

        public string Description => OperationData.Operation.OperationDescription;

        /// <summary>
        /// The operation generated for the precondition of this operation's result, if any.
        /// </summary>
        public MachiningOperationViewModel SpawnedOperation { get; set; }

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                _selectedAssembly = (value as PreAssembliesDataViewModel)?.SelectedPreAssembly;
                RaisePropertyChanged(nameof(Content));
                RaisePropertyChanged(nameof(CanUserToggleResultSize));
                RaisePropertyChanged(nameof(ResultsOptionCaption));
            }
        }

        public int ResultCount
        {
            get { return _resultCount; }
            set
            {
                _resultCount = value;
                ResultMessage = "(" + value + ")";
                RaisePropertyChanged(nameof(ResultCount));
            }
        }

        public string ResultMessage
        {
            get { return _resultMessage; }
            set
            {
                _resultMessage = value;
                RaisePropertyChanged(nameof(ResultMessage));
            }
        }

        public bool CanUserToggleResultSize => (_content as PreAssembliesDataViewModel)?.HasAlternateChoices == true;

        public string ResultsOptionCaption => (_content as PreAssembliesDataViewModel)?.ShowAlternateChoices == true
            ? Resource.FirstChoice
            : Resource.ViewAlternateChoices;

        /// <summary>
        /// Switches between the first choice only and all alternate choices.
        /// </summary>
        public SimpleCommand ResultsOptionCommand => _resultsOptionCommand ?? (_resultsOptionCommand = new SimpleCommand(p =>
        {
            var content = _content as PreAssembliesDataViewModel;
            if (content != null)
            {
                content.ShowAlternateChoices = !content.ShowAlternateChoices;
                RaisePropertyChanged(nameof(ResultsOptionCaption));
            }
        }));

        /// <summary>
        /// Replaces the feature id and parameters with those of the evaluated precondition rule.
        /// </summary>
        public void ResetOperationInformation(long featureId, Dictionary<string, string> featureParameters)
        {
            OperationData = new MachiningFeatureOperationData(OperationData.Operation, featureId, OperationData.FeatureName, featureParameters);
        }

        /// <summary>
        /// Makes the view read the content again.
        /// </summary>
        public void Invalidate()
        {
            RaisePropertyChanged(nameof(Content));
            RaisePropertyChanged(nameof(ResultMessage));
        }

        /// <summary>
        /// The first selection of the results is the preselected best one; only a change of the
        /// selection afterwards asks for a recalculation.
        /// </summary>
        internal void OnAssemblySelected(PreAssemblyViewModel assembly)
        {
            var previous = _selectedAssembly;
            _selectedAssembly = assembly;
            if (previous != null && previous != assembly)
            {
                RecalculationRequired?.Invoke(this, assembly);
            }
        }
    }
}

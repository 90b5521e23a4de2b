using System.Collections.Generic;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// A machining sequence offered for a feature. Pressing it has the assembly evaluate the
    /// sequence with the feature's parameters and machine.
    /// </summary>
    public class MachiningFeatureSequenceViewModel : NotifyObject
    {
        private readonly long _featureId;
        private readonly Dictionary<string, string> _parameters;
        private readonly IToolAssembly _assembly;
        private readonly Units _unit;
        private readonly long _machineId;
        private readonly long _machineComponentId;
        private ICommand _toolPressedCommand;

        public MachiningFeatureSequenceViewModel(IToolSelectorSequenceExt sequence, long featureId, Dictionary<string, string> parameters,
            IToolAssembly assembly, Units unit, long machineId, long machineComponentId)
        {
            Sequence = sequence;
            _featureId = featureId;
            _parameters = parameters;
            _assembly = assembly;
            _unit = unit;
            _machineId = machineId;
            _machineComponentId = machineComponentId;
        }

        public IToolSelectorSequenceExt Sequence { get; }

        public string Name => Sequence.Info.SequenceName;

        public string Description => Sequence.Info.SequenceDescription;

        /// <summary>
        /// Id of the sequence's picture among the wizard sequence images.
        /// </summary>
        public int ImageId => (int)Sequence.Info.ObjectId;

        public ICommand ToolPressedCommand => _toolPressedCommand ?? (_toolPressedCommand = new SimpleCommand(p => LoadSequenceResults(), p => CanLoadSequenceResults()));

        /// <summary>
        /// Each evaluation gets its own copy of the parameters, so adding a sequence to a job
        /// cannot change the parameters of the list.
        /// </summary>
        public void LoadSequenceResults()
        {
            _assembly.EvaluateMachiningSequence(Sequence, new Dictionary<string, string>(_parameters), _featureId, _unit, _machineId, _machineComponentId);
        }

        protected virtual bool CanLoadSequenceResults()
        {
            return true;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The sequence that builds a custom tool. It can only be evaluated when it carries the
    /// configuration values of the custom tool; otherwise its description tells the user why.
    /// </summary>
    public class MachiningFeatureCustomToolSequenceViewModel : MachiningFeatureSequenceViewModel
    {
        public MachiningFeatureCustomToolSequenceViewModel(CustomToolSelectorSequence sequence, long featureId, Dictionary<string, string> parameters,
            IToolAssembly assembly, Units unit, long machineId, long machineComponentId)
            : base(sequence, featureId, parameters, assembly, unit, machineId, machineComponentId)
        {
        }

        public ImageSource ImageUri => StaticImageResource.FeatureCustomToolIcon;

        protected override bool CanLoadSequenceResults()
        {
            return ((CustomToolSelectorSequence)Sequence).CustomToolConfigParameterValues?.Any() == true;
        }
    }
}

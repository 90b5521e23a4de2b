using System;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The sequence groups a machining strategy offers for its feature, parameters and machine.
    /// </summary>
    public class MachiningSequenceGroupsListPageViewModel : ActivityViewModel
    {
        public MachiningSequenceGroupsListPageViewModel(IContext context)
            : base(context)
        {
            WaitMessage = Resource.BestSequence;
        }

        public IMachiningFeatureStrategy Strategy { get; private set; }

        public void Initialize(IMachiningFeatureStrategy strategy)
        {
            Strategy = strategy ?? throw new ArgumentNullException(nameof(strategy));
            RaisePropertyChanged(nameof(Strategy));
        }

        /// <summary>
        /// Loads the groups of the strategy. A single group is opened right away, so the
        /// navigation may have moved on when this returns. False means the load failed and
        /// exceptionMessage says why.
        /// </summary>
        public bool UpdateData(out object exceptionMessage)
        {
            exceptionMessage = null;
            try
            {
                Strategy.GroupResults = GetProvider<IFeaturesTreeDataProvider>().GetFeatureSequenceGroupsByFeatureId(
                    Strategy.MachiningFeature, Strategy.FeatureParameters, Strategy.Units, Strategy.MachineId, Strategy.MachineComponentId);
            }
            catch (Exception ex)
            {
                ExceptionsCollector.Add(ex);
                exceptionMessage = new ExceptionMessageViewModel();
                return false;
            }

            if (Strategy.GroupResults != null && Strategy.GroupResults.Count == 1)
            {
                GetCurrentAssembly().StartAdvisorFeatureSequenceGroup(Strategy.GroupResults[0]);
            }
            RaisePropertyChanged(nameof(Strategy));
            return true;
        }
    }
}

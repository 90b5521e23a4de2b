using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.View_Models.Feeds
{
    // ReSharper disable once InconsistentNaming
    public static class FeedsSpeedsViewModelHelper
    {
        /// <summary>
        /// Picks the feeds-and-speeds view model from assembly.FeedsAndSpeedsDataModel alone. The
        /// container comes back even when no case assigns DataViewModel.
        /// </summary>
        public static FeedsSpeedContainerViewModel CreateFeedsAndSpeedsViewModel(ProductGroup productGroup, IToolAssembly assembly)
        {
            var ret = new FeedsSpeedContainerViewModel();

            // A generic data model takes precedence over any product group, so this check must
            // stay ahead of the switch.
            if (assembly.FeedsAndSpeedsDataModel is IGenericFeedAndSpeedDataModel)
            {
                ret.DataViewModel = new GenericFeedsSpeedsViewModel(assembly);
                return ret;
            }

            switch (assembly.FeedsAndSpeedsDataModel.ProductGroup)
            {
                case ProductGroup.IndexableMill:
                    ret.DataViewModel = new IndexableMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.EndMill:
                    ret.DataViewModel = new EndMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Drill:
                    ret.DataViewModel = new DrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.IndexableDrill:
                    ret.DataViewModel = new ModularDrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.TurningTool:
                    // Turning tools with a threading or grooving subgroup reuse the Thread and
                    // Grooving view models instead of the turning one.
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Threading)
                        goto case ProductGroup.Thread;
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    ret.DataViewModel = new TurningFeedsSpeedsViewModel(assembly);
                    break;
                // Grooving tools get the Grooving view model when their subgroup is Grooving.
                case ProductGroup.GroovingTool:
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    break;
                case ProductGroup.HighFeedMill:
                    // ReGroove jumps to TurningTool, which checks the subgroup again before using
                    // the turning view model. For example, HighFeedMill with TurningToolReGroove
                    // ends in TurningFeedsSpeedsViewModel.
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.TurningToolReGroove)
                        goto case ProductGroup.TurningTool;
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    break;
                case ProductGroup.ModularDrill:
                    ret.DataViewModel = new IndexableDrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Tap:
                    ret.DataViewModel = new TapFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.ThreadMill:
                    ret.DataViewModel = new SolidThreadMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Reamer:
                    ret.DataViewModel = new ReamerFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.IndexableThreadMill:
                    ret.DataViewModel = new IndexableThreadMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Thread:
                    ret.DataViewModel = new ThreadFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Grooving:
                    ret.DataViewModel = new GroovingFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.BoringTool:
                    ret.DataViewModel = new RotatingBoringFeedsSpeedsViewModel(assembly);
                    break;
            }

            return ret;
        }
    }
}

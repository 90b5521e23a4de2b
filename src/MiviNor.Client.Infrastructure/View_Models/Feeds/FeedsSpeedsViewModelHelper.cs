/*
 * Chooses which feeds-and-speeds view model displays an assembly's data model and puts it in a new
 * container. A generic data model is matched first, whatever its group. Otherwise the model's
 * ProductGroup picks the case, and some cases use goto case to move to another group's case based
 * on ProductSubGroup or on the model's runtime type. Groups with no matching case, and some
 * subgroups, leave DataViewModel unset.
 */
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
        /// Picks the feeds-and-speeds view model from assembly.FeedsAndSpeedsDataModel alone; the groups
        /// the brands' feed and speed helpers build their models for share the screen of their family.
        /// The container comes back even when no case assigns DataViewModel.
        /// </summary>
        public static FeedsSpeedContainerViewModel CreateFeedsAndSpeedsViewModel(ProductGroup productGroup, IToolAssembly assembly)
        {
            var ret = new FeedsSpeedContainerViewModel();

            // Checked before the switch, so a generic model with, say, a Drill group still gets
            // the generic view. A null FeedsAndSpeedsDataModel fails this test and then throws
            // when ProductGroup is read below.
            if (assembly.FeedsAndSpeedsDataModel is IGenericFeedAndSpeedDataModel)
            {
                ret.DataViewModel = new GenericFeedsSpeedsViewModel(assembly);
                return ret;
            }

            switch (assembly.FeedsAndSpeedsDataModel.ProductGroup)
            {
                case ProductGroup.IndexableMill:
                case ProductGroup.IndexableEndMill:
                case ProductGroup.IndexableMilling:
                case ProductGroup.IM:
                    ret.DataViewModel = new IndexableMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.EndMill:
                case ProductGroup.SolidEndMill:
                case ProductGroup.EM:
                    ret.DataViewModel = new EndMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Drill:
                case ProductGroup.DRM:
                    ret.DataViewModel = new DrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.IndexableDrill:
                    // Some brands' helpers build the indexable drill model for this group.
                    if (assembly.FeedsAndSpeedsDataModel is IFeedAndSpeedIndexableDrillModel)
                        goto case ProductGroup.ModularDrill;
                    ret.DataViewModel = new ModularDrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.TurningTool:
                case ProductGroup.IndexableTurning:
                case ProductGroup.Turning:
                case ProductGroup.TU:
                    // Turning groups hand threading subgroups to the Thread case and grooving
                    // subgroups to the Grooving case; every other subgroup gets the turning view.
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Threading)
                        goto case ProductGroup.Thread;
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    ret.DataViewModel = new TurningFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.GroovingTool:
                    // Only the Grooving subgroup gets a view model here; any other subgroup breaks
                    // with DataViewModel still null.
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    break;
                case ProductGroup.HighFeedMill:
                    // TurningToolReGroove jumps to TurningTool, which re-tests the subgroup, finds
                    // neither Threading nor Grooving and so yields TurningFeedsSpeedsViewModel;
                    // other subgroups besides Grooving leave DataViewModel null.
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.TurningToolReGroove)
                        goto case ProductGroup.TurningTool;
                    if (assembly.FeedsAndSpeedsDataModel.ProductSubGroup == ProductSubGroup.Grooving)
                        goto case ProductGroup.Grooving;
                    break;
                case ProductGroup.ModularDrill:
                case ProductGroup.IndexableDrillTap:
                case ProductGroup.ID:
                    ret.DataViewModel = new IndexableDrillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Tap:
                case ProductGroup.Tap3Flute:
                    ret.DataViewModel = new TapFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.ThreadMill:
                case ProductGroup.SolidThreadMill:
                    ret.DataViewModel = new SolidThreadMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Reamer:
                    ret.DataViewModel = new ReamerFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.IndexableThreadMill:
                    ret.DataViewModel = new IndexableThreadMillFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Thread:
                case ProductGroup.SolidThreading:
                case ProductGroup.Threading:
                case ProductGroup.RadialThreading:
                case ProductGroup.TH:
                    ret.DataViewModel = new ThreadFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.Grooving:
                case ProductGroup.SolidGrooving:
                case ProductGroup.GR:
                    ret.DataViewModel = new GroovingFeedsSpeedsViewModel(assembly);
                    break;
                case ProductGroup.BoringTool:
                case ProductGroup.RotatingBoringTool:
                    ret.DataViewModel = new RotatingBoringFeedsSpeedsViewModel(assembly);
                    break;
            }

            // When no case assigned a view model, DataViewModel is null and reading the
            // container's Title then throws.
            return ret;
        }
    }
}

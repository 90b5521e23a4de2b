/*
 * Chooses the feed and speed model for an assembly from the calculation's product group and keeps
 * all other Talrodex helper behaviour. Each model is given the assembly, the base unit from the
 * job owner's preferences, and this helper itself, so the model can call back into it. A product
 * group without a matching model yields null.
 */
using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Linq;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    /// <summary>
    /// Quavarix helper that reuses the Talrodex helper and maps each product group to an Quavarix
    /// model.
    /// </summary>
    public class QuavarixFeedAndSpeedHelper : TalrodexFeedAndSpeedHelper 
    {
        public QuavarixFeedAndSpeedHelper(IToolAssembly toolAssembly) : base(toolAssembly)
        {
        }
        
        public override IFeedsAndSpeedsDataModel GetFeedAndSpeedDataModel(IToolAssembly assembly, IFeedAndSpeedCalculationInfo calculationInfo)
        {
            // Both arguments are required; if either is null, no model is built and the method
            // returns null rather than throwing.
            if (assembly == null || calculationInfo == null) return null;

            // Every model built here uses the base unit from the preferences of the assembly's job
            // owner. This chain assumes that Info, JobOwner and Owner are all set, since only
            // assembly was checked.
            var unit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;
            var brand = assembly.Info.Brands.FirstOrDefault();
            switch (calculationInfo.FeedAndSpeedType)
            {
                case Enumerations.Pub.ProductGroup.DRM:
                    return new QuavarixFeedAndSpeedDrillModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.ID:
                    return new QuavarixFeedAndSpeedIndexableDrillModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.EM:
                    return new QuavarixFeedAndSpeedEndMillModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.IM:
                    return new QuavarixFeedAndSpeedIndexableModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.TU:
                    return new QuavarixFeedAndSpeedTurningModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.IT:
                    return new QuavarixFeedAndSpeedIndexableThreadMillModel(assembly, unit, this);
                case Enumerations.Pub.ProductGroup.TH:
                    return new QuavarixFeedAndSpeedThreadingModel(assembly, unit, this);
                // Grooving has a model only for the TDEE sub-group. Any other grooving sub-group
                // breaks out of the switch and reaches the final return of null.
                case Enumerations.Pub.ProductGroup.GR:
                    if (calculationInfo.FeedAndSpeedSubType == Enumerations.Pub.ProductSubGroup.TDEE)
                    {
                        return new QuavarixFeedAndSpeedGroovingModel(assembly, unit, this);
                    }
                    break;
                // Unlisted product groups have no Quavarix model, and callers must handle the
                // null.
                default:
                    return null;
            }
            return null;
        }
    }
}

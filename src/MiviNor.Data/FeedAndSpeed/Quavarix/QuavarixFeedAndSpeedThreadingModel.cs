using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed.Quavarix
{
    /// <summary>
    /// Quavarix threading uses the Talrodex threading model without changes.
    /// </summary>
    public class QuavarixFeedAndSpeedThreadingModel : TalrodexFeedAndSpeedThreadingModel
    {
        public QuavarixFeedAndSpeedThreadingModel(IToolAssembly assembly, Units unit, IFeedAndSpeedHelper feedAndSpeedHelper) : base(assembly, unit, feedAndSpeedHelper)
        {

        }
    }
}

using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.IndustrySolution
{
    /// <summary>
    /// Interface that is implemented by those who want to react to change in the data.
    /// </summary>
    public interface IIndustrySolutionNotification : IDataChangeNotification
    {
        /// <summary>
        /// Called when the current industry solution handle changes.
        /// </summary>
        void IndustrySolutionHandlePointerChangedNotification(IIndustrySolutionHandle industrySolutionHandle);
    }
}

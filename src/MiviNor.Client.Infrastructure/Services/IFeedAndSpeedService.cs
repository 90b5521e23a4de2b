using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    /// <summary>
    /// Feed and speed data for assemblies, with the materials and units offered to the user. The
    /// lists are binding lists, so selectors can bind to them directly.
    /// </summary>
    public interface IFeedAndSpeedService
    {
        /// <summary>
        /// Retrieves the list of materials the user can select.
        /// </summary>
        /// <returns></returns>
        BindingList<IMaterialDescription> GetMaterialGroups();

        /// <summary>
        /// Calculates the feeds and speeds that apply to the given assembly for the FeedsAndSpeedsDataModel.
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        IList<IFeedAndSpeedInfo> GetFeedAndSpeedInformation(IToolAssembly assembly, IFeedsAndSpeedsDataModel model);

        /// <summary>
        /// Retrieves the list of units the user can select.
        /// </summary>
        /// <returns></returns>
        BindingList<string> GetUnits();

        /// <summary>
        /// Retrieves the list of units the user can select for Starting Speeds.
        /// </summary>
        /// <returns></returns>
        BindingList<string> GetStartingSpeedsUnits();
    }
}

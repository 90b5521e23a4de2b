/*
 * Extends User with internal methods that swap in new user info or new preferences on an existing
 * instance. Other code holding the same object sees the change. Construction forwards every
 * argument unchanged to the User base, including the optional registration status, privileges and
 * subscription info.
 */
using System.Collections.Generic;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.User;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.API
{
    /// <summary>
    /// User Extension class
    /// </summary>
    internal class UserExt : User
    {
        #region Constructor

        internal UserExt(IUserInfo info, IJobManager jobManager, IToolAssemblyManager toolAssemblyManager
            , IDataProvider dataProvider, IUserPreferences preferences, IUserManager userManager, IOrderManager orderManager, int? workgroupId
            , UserOperationResult userRegistrationStatus = 0, IEnumerable<IUserPrivilege> privileges = null, ZalveRoUserSubscriptionInfo userSubscriptionInfo = null)
            : base(info, jobManager, toolAssemblyManager, dataProvider, preferences, userManager, orderManager, workgroupId, userRegistrationStatus, privileges, userSubscriptionInfo)
        {
        }
        #endregion

        #region Update User Info

        /// <summary>
        /// Update User Object
        /// </summary>
        /// <param name="sessionHandler"></param>
        /// <param name="userInfo"></param>
        internal void UpdateInfo(SessionHandler sessionHandler, IUserInfo userInfo)
        {
            // Replaces the whole Info object rather than merging fields, so any value absent from
            // userInfo is no longer held by this user.
            Info = userInfo;
        }
        #endregion

        #region Update Preferences

        /// <summary>
        /// Update User UserPreferences    
        /// </summary>
        /// <param name="sessionHandler"></param>
        /// <param name="userPreferences"></param>
        internal void UpdatePreferences(SessionHandler sessionHandler, IUserPreferences userPreferences)
        {
            // Likewise replaces Preferences outright, so the previous preferences object is no
            // longer referenced by this user.
            Preferences = userPreferences;
        }
        #endregion
    }
}

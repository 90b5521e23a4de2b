/*
 * Gives client code one access point to objects held by an IApplicationObjectsProvider: the
 * session and the user, job, tool assembly, order and preferences reached through it, plus
 * configuration, the controller activity and MEF exports. Most getters return null when no session
 * is stored, but still dereference the session's Info and User chain past that check. The
 * supported-culture list is built once from the folder names and cached in a static field shared
 * by all instances.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;

namespace MiviNor.Client.Infrastructure.Managers
{
    #region ApplicationContext

    public class ApplicationContext : IApplicationContext, IContext
    {
        #region Fields

        /// <summary>
        /// Static cache filled by GetSupportedCulturInfos on first use and then returned to every
        /// instance.
        /// </summary>
        private static List<CultureInfo> _supportedCulturInfos;
        /// <summary>
        /// Culture names matched exactly against CultureInfo.Name; only cultures whose name appears
        /// here count as supported.
        /// </summary>
        public static IList<string> _localizationFolders = new string[]
                     {"bg", "cs", "de", "en", "es", "fr", "hu", "it", "ja", "ko", "nl", "pl", "pt", "ru", "sv", "tr", "zh-CN", "zh-TW"};
        private readonly IApplicationObjectsProvider _objectProvider;

        #endregion Fields

        #region Constructors

        public ApplicationContext(IApplicationObjectsProvider objectProvider)
        {
            // Every getter goes through the provider, so a null provider is rejected up front
            // rather than failing on first access.
            if (objectProvider == null)
            {
                throw new ArgumentNullException("objectProvider");
            }
            _objectProvider = objectProvider;
        }

        #endregion Constructors

        #region Methods

        public ISession GetSession()
        {
            return _objectProvider.Get<ISession>();
        }

        public IUser GetUser()
        {
            // Only the session is null-checked; a session without Info or User would still throw.
            return GetSession() == null ? null : GetSession().Info.User;
        }

        public IUserECommerce GetUserECommerce()
        {
            // Guards on the session only; a null user would throw here.
            return GetSession() == null ? null : GetUser().UserECommerce;
        }

        /// <summary>
        /// Requires a session with a user and data provider, none of which is null-checked. The
        /// brand selects which provider the user's data provider returns.
        /// </summary>
        public virtual T GetProvider<T>(Brand brand = Brand.eFrezaAndMJTools) where T : IDataServiceProvider
        {
            return GetSession().Info.User.DataProvider.GetProvider<T>(brand);
        }

        public T Get<T>()
        {
            return _objectProvider.Get<T>();
        }

        public void Set<T>(T service)
        {
            _objectProvider.Set<T>(service);
        }

        public IJob GetCurrentJob()
        {
            return GetSession() == null ? null : GetSession().Info.User.CurrentJob;
        }

        /// <summary>
        /// Determines whether the current job is Temp or null.
        /// </summary>
        /// <returns></returns>
        public bool IsCurrentJobTempOrNullOrInactive()
        {
            var job = GetCurrentJob();
            // True for no job, a temporary job, a MyToolJob, or any job whose IsActive is anything
            // but true.
            return job == null
                || job is ITempJob
                || job is MyToolJob
                || job.Info.IsActive != true;
        }

        public IToolAssembly GetCurrentAssembly()
        {
            return GetSession() == null || GetSession().Info.User.CurrentJob == null
                ? null
                : GetSession().Info.User.CurrentJob.CurrentToolAssembly;
        }

        public IOrder GetCurrentOrder()
        {
            return GetSession() == null
                ? null
                : this.GetUserECommerce().CurrentOrder;
        }

        public IUserPreferences GetUserPreferences()
        {
            return GetSession().Info.User.Preferences;
        }

        public T GetExportedService<T>() where T : class
        {
            var compositionContainer = _objectProvider.Get<CompositionContainer>();
            return compositionContainer.GetExportedValue<T>();
        }

        public IApplicationSettings GetApplicationSettings()
        {
            return GetApplicationConfiguration().CurrentSettings;
        }

        public IActivity GetControllerActivity()
        {
            return _objectProvider.Get<IActivity>();
        }

        public IApplicationConfiguration GetApplicationConfiguration()
        {
            return _objectProvider.Get<IApplicationConfiguration>();
        }

        public List<CultureInfo> GetSupportedCulturInfos()
        {
            // Returns the cached list once it holds entries; otherwise the list is rebuilt from
            // all cultures known to the runtime.
            if (_supportedCulturInfos.AnyOpt())
            {
                return _supportedCulturInfos;
            }

            var allcultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            // For example, a culture named zh-CN is kept, while zh or en-US is dropped because
            // only exact names match.
            _supportedCulturInfos = allcultures.Where(cultureInfo => _localizationFolders.Contains(cultureInfo.Name) && !cultureInfo.Name.IsNullOrEmpty()).ToList();
            return _supportedCulturInfos;
        }

        #endregion Methods
    }

    #endregion ApplicationContext
}

using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.User;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.View_Models.Core
{
    /// <summary>
    /// View model of an activity page; reaches the session, user, job and services through the
    /// context it was built with.
    /// </summary>
    public abstract class ActivityViewModel : AsyncEnabledViewModel, IViewEnterOrLeave, IContext
    {
        private readonly IContext _context;

        protected ActivityViewModel(IContext context)
        {
            _context = context;
        }

        /// <summary>Called when the page becomes active; obj carries the data passed in.</summary>
        public virtual void Enter(object obj = null)
        {
        }

        /// <summary>Called when the page is left.</summary>
        public virtual void Leave()
        {
        }

        public T Get<T>()
        {
            return _context.Get<T>();
        }

        public T GetExportedService<T>() where T : class
        {
            return _context.GetExportedService<T>();
        }

        public T GetProvider<T>(MiviNor.Enumerations.Enum.Brand brand = default(MiviNor.Enumerations.Enum.Brand)) where T : IDataServiceProvider
        {
            return _context.GetProvider<T>(brand);
        }

        public ISession GetSession()
        {
            return _context.GetSession();
        }

        public IUser GetUser()
        {
            return _context.GetUser();
        }

        public IJob GetCurrentJob()
        {
            return _context.GetCurrentJob();
        }

        public IToolAssembly GetCurrentAssembly()
        {
            return _context.GetCurrentAssembly();
        }

        public IApplicationContext GetApplicationContext()
        {
            // A page inside another page has that page as its context: its application context is the outer one's.
            return _context as IApplicationContext ?? ((ActivityViewModel)_context).GetApplicationContext();
        }

        public IApplicationConfiguration GetApplicationConfiguration()
        {
            return GetApplicationContext().GetApplicationConfiguration();
        }

        public IApplicationSettings GetApplicationSettings()
        {
            return GetApplicationContext().GetApplicationSettings();
        }

        public IUserECommerce GetUserECommerce()
        {
            return _context.GetUserECommerce();
        }

        public void Set<T>(T service)
        {
            _context.Set(service);
        }

        public IOrder GetCurrentOrder()
        {
            return _context.GetCurrentOrder();
        }

        public IUserPreferences GetUserPreferences()
        {
            return _context.GetUserPreferences();
        }

        public bool IsCurrentJobTempOrNullOrInactive()
        {
            return _context.IsCurrentJobTempOrNullOrInactive();
        }

        /// <summary>
        /// Shows viewModel in a popup window; a modal one blocks the rest of the application until
        /// it is closed.
        /// </summary>
        protected void ShowDialog(object viewModel, bool isModal = true)
        {
            var popupService = Get<IWindowPopupService>();
            if (isModal)
            {
                popupService.ShowDialog(viewModel);
            }
            else
            {
                popupService.ShowNonModalDialog(viewModel);
            }
        }

        public IDispatcherContext GetDispatcherContext()
        {
            return _context.Get<IDispatcherContext>();
        }
    }
}

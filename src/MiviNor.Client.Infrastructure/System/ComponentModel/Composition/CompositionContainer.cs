/*
 * Registers view and service implementations in an IIocContainer and resolves them through
 * GetExportedValue. All registrations happen in the constructor, so these types resolve only after
 * a CompositionContainer has been built. The container also registers itself, so consumers can
 * resolve it. ImportingConstructorAttribute is a marker with no data.
 */
using System.ComponentModel.Composition.Hosting;
using TinyIoC;

namespace System.ComponentModel.Composition
{
    public class ImportingConstructorAttribute:Attribute
    {
    }
}



namespace System.ComponentModel.Composition.Hosting
{
    public class ActivityHeaderView : MiviNor.Client.Infrastructure.View.IActivityHeaderView
    {
        public object DataContext
        {
            get; set;
        }

        public void BindCommands()
        {
        }
    }
    public class CompositionContainer
    {
        private readonly IIocContainer _container;

        public CompositionContainer(IIocContainer container)
        {
            _container = container;
            // The singleton and the interface factory below together make the concrete type and
            // IActivityHeaderView resolve to the same instance.
            _container.RegisterAsSingleton<ActivityHeaderView>();
            _container.Register<MiviNor.Client.Infrastructure.View.IActivityHeaderView>(c => c.Resolve<ActivityHeaderView>());
            _container.Register<MiviNor.Client.Infrastructure.View.IMainWindowView, MiviNor.CommonMobile.ToolSelectorInfrastructureDesktop.MainWindowView>();
            _container.Register<MiviNor.Client.Infrastructure.View_Interfaces.Machining.IMachiningOperationView, MiviNor.CommonMobile.ToolSelectorInfrastructureDesktop.MachiningOperationView>();
            _container.Register<MiviNor.Client.Infrastructure.Controllers.MessageController, MiviNor.Client.Infrastructure.Controllers.MessageController>();
            // The factory resolves the concrete type, so the interface gets whatever that type's
            // own registration yields.
            _container.Register<MiviNor.Client.Infrastructure.Services.IWindowPopupService>(c => c.Resolve<MiviNor._Stubs.WindowPopupService>());
            _container.Register<MiviNor.Client.Infrastructure.Services.IActivityService, MiviNor._Stubs.ActivityService>();
            _container.Register<MiviNor.Client.Infrastructure.Services.IFileSaveAsDialogService>(c => c.Resolve<MiviNor._Stubs.FileSaveAsDialogService>());
            // Makes this container resolvable from the container it wraps.
            _container.Register(this);
        }

        public T GetExportedValue<T>() where T : class
        {
            return _container.Resolve<T>();
        }
    }
}

// Stands in for MvvmCross (MvvmCross 6): the application base (MvvmCross.ViewModels), the setup that
// builds the IoC registrations, the log provider, the app object, the named value converters and the
// binding target factories (MvvmCross.Core), the setup monitor, and the main-thread dispatcher
// (MvvmCross.Base). Platform-neutral; the Android setup derives from MvxSetup.
using System;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;
using MvvmCross.Logging.LogProviders;
using MvvmCross.ViewModels;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }
    }
}

namespace MvvmCross.Base
{
    /// <summary>Anything holding a data context (binding contexts, bound views).</summary>
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    public interface IMvxMainThreadDispatcher
    {
        bool IsOnMainThread { get; }
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }

    /// <summary>Runs work at once; used until a platform registers its own dispatcher.</summary>
    public class MvxInlineMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool IsOnMainThread => true;

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            try { action(); }
            catch (Exception ex) when (maskExceptions) { MvxBindingLog.Error("Exception masked on main thread: {0}", ex); }
            return true;
        }
    }
}

namespace MvvmCross.Core
{
    /// <summary>Told on the UI thread once the setup has finished.</summary>
    public interface IMvxSetupMonitor
    {
        Task InitializationComplete();
    }

    public abstract class MvxSetup
    {
        static Type _setupType;

        public static void RegisterSetupType<TMvxSetup>(params Assembly[] assemblies) where TMvxSetup : MvxSetup, new() => _setupType = typeof(TMvxSetup);

        /// <summary>A new setup of the registered type.</summary>
        public static MvxSetup Instance() =>
            (MvxSetup)Activator.CreateInstance(_setupType ?? throw new InvalidOperationException("No setup type registered: call RegisterSetupType first"));

        public IMvxApplication App { get; private set; }
        public bool IsPrimaryInitialized { get; private set; }
        public bool IsSecondaryInitialized { get; private set; }

        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        /// <summary>Registers the log provider.</summary>
        public virtual void InitializePrimary()
        {
            if (IsPrimaryInitialized) return;
            Mvx.IoCProvider.RegisterSingleton(CreateLogProvider());
            IsPrimaryInitialized = true;
        }

        /// <summary>Creates and initializes the app, then fills the value converters and target factories.</summary>
        public virtual void InitializeSecondary()
        {
            if (IsSecondaryInitialized) return;
            App = CreateApp();
            Mvx.IoCProvider.RegisterSingleton(App);
            App.Initialize();
            FillValueConverters(MvxBindingServices.ValueConverters);
            FillTargetFactories(MvxBindingServices.TargetFactories);
            IsSecondaryInitialized = true;
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxLogProvider CreateLogProvider() => new ConsoleLogProvider();

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry) { }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) { }
    }

    public static class MvxSetupExtensions
    {
        /// <summary>Chooses the setup type that the platform singleton creates.</summary>
        public static void RegisterSetupType<TMvxSetup>(this object platformApplication, params Assembly[] assemblies) where TMvxSetup : MvxSetup, new() =>
            MvxSetup.RegisterSetupType<TMvxSetup>(assemblies);
    }
}

// Stands in for MvvmCross (MvvmCross 6) Android setup and views (MvvmCross.Platforms.Android,
// MvvmCross.Platforms.Android.Core, MvvmCross.Platforms.Android.Views, MvvmCross.Droid.Support.V4)
// and the fragment presentation attribute (MvvmCross.Platforms.Android.Presenters.Attributes),
// on top of the Android stand-in: MvxAndroidSetup (application context, view assemblies, Android
// target bindings), MvxAndroidSetupSingleton (runs the registered setup once: the primary part on the
// caller, the rest on a worker thread, then tells the monitor on the UI thread), and the bound
// MvxActivity / MvxFragment / MvxDialogFragment holding a binding context and its data context.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidGlobals
    {
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    /// <summary>Marks a fragment shown by a view presenter; this stand-in has no presenter, the app shows its fragments itself.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : Attribute { }
}

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup, IMvxAndroidGlobals
    {
        public Context ApplicationContext { get; private set; }

        public void PlatformInitialize(Context applicationContext) => ApplicationContext = applicationContext;

        /// <summary>Assemblies searched for view classes named without namespace in layouts.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(View).Assembly, typeof(MvxListView).Assembly, GetType().Assembly };

        public override void InitializePrimary()
        {
            base.InitializePrimary();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidGlobals>(this);
            MvxAndroidBindingBuilder.EnsureRegistered();
        }

        public override void InitializeSecondary()
        {
            MvxAndroidBindingBuilder.AddViewAssemblies(AndroidViewAssemblies);
            base.InitializeSecondary();
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) => MvxAndroidBindingBuilder.FillTargetFactories(registry);
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => (IMvxApplication)Mvx.IoCProvider.IoCConstruct(typeof(TApplication));
    }

    public class MvxAndroidSetupSingleton
    {
        static readonly object _lock = new object();
        static MvxAndroidSetupSingleton _instance;
        readonly MvxAndroidSetup _setup;
        Task _initialization;
        IMvxSetupMonitor _monitor;

        protected MvxAndroidSetupSingleton(MvxAndroidSetup setup) { _setup = setup; }

        /// <summary>The single instance, with a new setup of the type given to RegisterSetupType.</summary>
        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    var setup = (MvxAndroidSetup)MvxSetup.Instance();
                    setup.PlatformInitialize(applicationContext);
                    _instance = new MvxAndroidSetupSingleton(setup);
                }
                return _instance;
            }
        }

        /// <summary>Starts the setup if not yet started; the monitor (the latest one given) is told on
        /// the UI thread when the setup has finished, at once if it already has.</summary>
        public virtual void InitializeAndMonitor(IMvxSetupMonitor setupMonitor)
        {
            bool done;
            lock (_lock)
            {
                _monitor = setupMonitor;
                if (_initialization == null)
                {
                    _setup.InitializePrimary();
                    _initialization = Task.Run(() => _setup.InitializeSecondary());
                    _initialization.ContinueWith(t =>
                    {
                        if (t.IsFaulted) MvxBindingLog.Error("Setup failed: {0}", t.Exception.InnerException);
                        else MvxBindingServices.Dispatcher.RequestMainThreadAction(NotifyMonitor);
                    });
                }
                done = _initialization.Status == TaskStatus.RanToCompletion;
            }
            if (done) NotifyMonitor();
        }

        /// <summary>Runs (or waits for) the whole setup on the calling thread.</summary>
        public virtual void EnsureInitialized()
        {
            Task running;
            lock (_lock)
            {
                if (_initialization == null)
                {
                    _setup.InitializePrimary();
                    _setup.InitializeSecondary();
                    _initialization = Task.CompletedTask;
                }
                running = _initialization;
            }
            running.Wait();
        }

        void NotifyMonitor()
        {
            IMvxSetupMonitor monitor;
            lock (_lock) { monitor = _monitor; _monitor = null; }
            monitor?.InitializationComplete()?.ContinueWith(t => MvxBindingLog.Error("Setup monitor failed: {0}", t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>Activity whose SetContentView(layout) inflates through its binding context.</summary>
    public class MvxActivity : Activity, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        public MvxActivity() { BindingContext = new MvxAndroidBindingContext(this, this); }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(this, this); }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

        public object ViewModel { get => DataContext; set => DataContext = value; }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnDestroy()
        {
            base.OnDestroy();
            BindingContext?.ClearAllBindings();
        }
    }
}

namespace MvvmCross.Droid.Support.V4
{
    /// <summary>Fragment with a binding context over its activity's inflater; bindings are cleared with the view.</summary>
    public class MvxFragment : Android.Support.V4.App.Fragment, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        public MvxFragment() { BindingContext = new MvxAndroidBindingContext(null, this); }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(null, this); }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

        public object ViewModel { get => DataContext; set => DataContext = value; }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext?.ClearAllBindings();
        }
    }

    public class MvxDialogFragment : Android.Support.V4.App.DialogFragment, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        public MvxDialogFragment() { BindingContext = new MvxAndroidBindingContext(null, this); }

        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(null, this); }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

        public object ViewModel { get => DataContext; set => DataContext = value; }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext?.ClearAllBindings();
        }
    }
}

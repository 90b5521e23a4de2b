/*
 * Configures the MvvmCross Android setup: a one-time static entry point creates and initializes
 * the setup, which registers named value converters, a custom "ClickWithAlpha" binding for any
 * view, the assemblies searched for layout view types, and a log provider that routes named
 * loggers through DebugTrace. The custom binding ties a bound ICommand to a view's Click event and
 * keeps the view's enabled state in step with the command's CanExecute. It re-evaluates that state
 * whenever the command is replaced or raises CanExecuteChanged.
 */
using Android.Content;
using Android.Views;
using MiviNor.Common.Core;
using MiviNor.MobilePresenters;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MiviNor.UI.Infrastructure;
using MiviNor.UI.Infrastructure.Bindings.Converters;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;
using MvvmCross.Logging.LogProviders;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Core;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.WeakSubscription;
using MiviNor.ThreeDCore;

namespace MiviNor.UI.Droid.Infrastructure.MvvmCross
{
    public class DebugLogProvider : MvxBaseLogProvider
    {
        /// <summary>
        /// Each logger name gets its own DebugTrace, and the logger writes through that instance's
        /// Log method.
        /// </summary>
        protected override Logger GetLogger(string name)
        {
            return new Logger(new DebugTrace(name).Log);
        }
    }

    /// <summary>
    /// Target binding for an ICommand on a view: clicks run the command, and the view's enabled
    /// state follows CanExecute(null), applied through ButtonHelper.SetViewEnabled.
    /// </summary>
    public class MvxViewClickBindingAlpha : MvxAndroidTargetBinding
    {
        private ICommand _command;
        private IDisposable _clickSubscription;
        private readonly EventHandler<EventArgs> _canExecuteEventHandler;
        private IDisposable _canExecuteSubscription;
        protected Android.Views.View View => (Android.Views.View)Target;
        public MvxViewClickBindingAlpha(Android.Views.View view)
            : base(view)
        {
            // The handler delegate is created once here and reused for every command assigned
            // later, so each new CanExecuteChanged subscription uses the same delegate.
            _canExecuteEventHandler = OnCanExecuteChanged;
            // The Click subscription lasts as long as the binding and is released only in Dispose,
            // whichever command is bound.
            _clickSubscription = view.WeakSubscribe("Click", ViewOnClick);
        }

        private void ViewOnClick(object sender, EventArgs args)
        {
            // Clicks are ignored when no command is bound or when its CanExecute(null) is false;
            // the command is always called with a null parameter.
            if (_command == null)
                return;

            if (!_command.CanExecute(null))
                return;

            _command.Execute(null);
        }

        protected override void SetValueImpl(object target, object value)
        {
            // The subscription to the previous command is dropped first, so a replaced command can
            // no longer toggle the view.
            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;

            // A value that is not an ICommand, including null, leaves no command bound, and the
            // view is then shown disabled.
            _command = value as ICommand;
            if (_command != null)
                _canExecuteSubscription = _command.WeakSubscribe(_canExecuteEventHandler);

            RefreshEnabledState();
        }

        private void RefreshEnabledState()
        {
            Android.Views.View view = View;
            if (view == null)
                return;

            // Defaults to disabled, so a missing command yields a disabled view.
            bool areCommandsEnabled = false;

            if (_command != null)
                areCommandsEnabled = _command.CanExecute(null);

            ButtonHelper.SetViewEnabled(view, areCommandsEnabled, null);
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            RefreshEnabledState();
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override Type TargetType => typeof(ICommand);

        protected override void Dispose(bool isDisposing)
        {
            // Subscriptions are released only on explicit disposal; the base class disposal runs
            // in both cases.
            if (isDisposing)
            {
                _clickSubscription?.Dispose();
                _clickSubscription = null;

                _canExecuteSubscription?.Dispose();
                _canExecuteSubscription = null;
            }

            base.Dispose(isDisposing);
        }
    }

    public class McAndroidSetup : MvxAndroidSetup<McApplication>
    {
        /// <summary>
        /// Holds the single setup instance; Setup creates it on the first call, and later calls do
        /// nothing.
        /// </summary>
        private static McAndroidSetup _instance;

        public static void Setup(Context applicationContext)
        {
            if (_instance == null)
            {
                _instance = new McAndroidSetup();
                // Initialization runs once, with the context passed on that first call; contexts
                // passed later are ignored.
                _instance.PlatformInitialize(applicationContext);
            }
        }
        
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            // Base converters are registered first, so AddOrOverwrite lets any of the names below
            // replace a base converter that has the same name.
            base.FillValueConverters(registry);
            registry.AddOrOverwrite("BoolToAlpha", new MvxBoolToAlphaConverter());
            registry.AddOrOverwrite("ByteSize", new MvxByteSizeConverter());
            registry.AddOrOverwrite("ImageFromDesktop", new MvxImageFromDesktopConverter());
            registry.AddOrOverwrite("IntToString", new MvxIntToStringConverter());
            registry.AddOrOverwrite("LanguageToTitleCase", new MvxCultureInfoToLanguageNativeNameTitleCase());
            registry.AddOrOverwrite("Not", new MvxBoolInvertor());
            registry.AddOrOverwrite("NotNull", new MvxNotNullConverter());
            registry.AddOrOverwrite("StripNewlines", new MvxStripNewlinesConverter());
            registry.AddOrOverwrite("TwoLineIfSmall", new MvxTwoLineIfSmallConverter());
            registry.AddOrOverwrite("VisibleIfNotEmpty", new MvxStringToVisibilityConverter());
            registry.AddOrOverwrite("VisibleOrGone", new VisibleOrGoneValueConverter());
            registry.AddOrOverwrite("VisibleOrGoneInverse", new VisibleOrGoneInverseValueConverter());
            registry.AddOrOverwrite("VisibleOrInvisible", new VisibleOrInvisibleValueConverter());
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            // Makes a "ClickWithAlpha" binding target available on every Android view type, with
            // each binding getting its own MvxViewClickBindingAlpha.
            registry.RegisterCustomBindingFactory<Android.Views.View>("ClickWithAlpha", (view) => new MvxViewClickBindingAlpha(view));
        }

        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                // View types named in bound layouts are looked up in these assemblies.
                return new List<Assembly>
                {
                    typeof(Android.Widget.LinearLayout).Assembly,
                    typeof(MvxGridView).Assembly,
                    typeof(DropDownList).Assembly,
                    typeof(PaintingView).Assembly,
                    typeof(Android.Support.V7.Widget.GridLayout).Assembly
                };
            }
        }

        protected override IMvxLogProvider CreateLogProvider()
        {
            // All MvvmCross logging goes through the DebugLogProvider defined above.
            return new DebugLogProvider();
        }
    }
}

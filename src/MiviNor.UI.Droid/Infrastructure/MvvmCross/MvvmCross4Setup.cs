/*
 * Configures MvvmCross for the Android app once per process. Setup creates the single instance and
 * runs Initialize, and during Initialize MvvmCross calls back into the overrides here. Those
 * overrides supply the application object, the named value converters, a custom click binding, the
 * assemblies searched for view types and the debug trace. They also set a memory cap for the
 * download cache plugin.
 */
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Views;
using global::MvvmCross.Core.ViewModels;
using global::MvvmCross.Platform.Plugins;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MiviNor.UI.Infrastructure.Bindings.Converters;
using MiviNor.MobilePresenters;
using MiviNor.ThreeDCore;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Plugins.DownloadCache.Droid;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;

namespace MiviNor.UI.Droid.Infrastructure.MvvmCross
{
    public class MvvmCross4Setup : MvxAndroidSetup
    {
        /// <summary>
        /// Holds the one initialized setup. Once it is set, later Setup calls do nothing.
        /// </summary>
        private static MvvmCross4Setup _instance;

        /// <summary>
        /// The null check stops Initialize from running a second time, for example when startup
        /// code is reached again in the same process.
        /// </summary>
        public static void Setup(Context applicationContext)
        {
            if (_instance == null)
            {
                _instance = new MvvmCross4Setup(applicationContext);
                _instance.Initialize();
            }
        }

        /// <summary>
        /// Private, so Setup is the only way to create and initialize an instance.
        /// </summary>
        private MvvmCross4Setup(Context applicationContext)
        : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp() => new MvvmApplication();

        /// <summary>
        /// The base registrations run first, and AddOrOverwrite then lets these entries replace any
        /// base converter of the same name. The string keys are the names used in binding
        /// expressions.
        /// </summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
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

        /// <summary>
        /// Adds a "ClickWithAlpha" binding target on top of the base factories, available on any
        /// View.
        /// </summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            registry.RegisterCustomBindingFactory<View>(
                "ClickWithAlpha",
                view => new MvxViewClickBindingAlpha(view));
        }

        /// <summary>
        /// Overrides rather than extends the base list, so view types in layouts resolve only from
        /// these assemblies.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies =>
            new Assembly[]
            {
                typeof (Android.Widget.LinearLayout).Assembly,
                typeof (MvxGridView).Assembly,
                typeof (DropDownList).Assembly,
                typeof (PaintingView).Assembly,
                typeof (Android.Support.V7.Widget.GridLayout).Assembly
            };

        protected override IMvxTrace CreateDebugTrace() => new DebugTrace();

        public override string ExecutableNamespace => "MiviNor.UI.Droid";

        /// <summary>
        /// Only the download cache plugin gets a custom configuration. Its in-memory cache is
        /// capped at 30 × 1024 × 1024 = 31,457,280 bytes. Any other plugin type falls through to
        /// the base configuration.
        /// </summary>
        protected override IMvxPluginConfiguration GetPluginConfiguration(System.Type type)
        {
            if (type == typeof(Plugin)) {
                return new MvxDownloadCacheConfiguration() { MaxInMemoryBytes = 30 * 1024 * 1024 };
            }
            return base.GetPluginConfiguration(type);
        }
    }

    /// <summary>
    /// Adds nothing to MvxApplication. CreateApp supplies a new instance during Initialize.
    /// </summary>
    public class MvvmApplication : MvxApplication
    {
        public MvvmApplication()
        {
        }
    }
}

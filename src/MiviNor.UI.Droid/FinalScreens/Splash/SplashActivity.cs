/*
 * Launcher activity, locked to sensor landscape, that starts the MvvmCross setup on each resume
 * with itself as the setup monitor. When setup reports completion while the activity is still
 * resumed, it initializes image loading, records the screen resolution for analytics and starts
 * the workflow aggregator resolved from a new container. ShowFragment and HideFragment replace or
 * remove the fragment registered under a single tag: a license fragment embedded in the brand
 * container, or the brand chooser shown as a dialog.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using DisplayMetrics = Android.Util.DisplayMetrics;
using Android.Views;
using static MiviNor.CommonMobile.Logger;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.FinalScreens.UserAgreement;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.MvvmCross;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;

using Android.Support.V4.App;
using TinyIoC;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.Client.Infrastructure.Analytics;

namespace MiviNor.UI.Droid.FinalScreens.Splash
{
    [Activity(Name = "mivinor.ui.droid.finalscreens.splash.SplashActivity",
        MainLauncher = true,
        Theme = "@style/Theme.MiviNor.MiviNor.SplashScreen",
        ScreenOrientation = ScreenOrientation.SensorLandscape, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class SplashActivity : BaseActivity, IMvxSetupMonitor
    {
        /// <summary>
        /// Guards InitializationComplete, so a setup completion that arrives after OnPause does not
        /// start the aggregator.
        /// </summary>
        bool _isResumed;
        /// <summary>
        /// A single tag shared by whichever fragment is current, so both the license fragment and
        /// the brand chooser are found by the same lookup.
        /// </summary>
        const string _fragTag = "fragtag!";

        public SplashActivity()
        {
            Log.Debug("* SplashActivity ctor default");
        }

        public SplashActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Log.Debug("* SplashActivity ctor JNI");
        }

        protected override void OnCreate(Bundle bundle)
        {
            Log.Debug("* SplashActivity {0} OnCreate", Handle);

            base.OnCreate(bundle);

            // Registered in OnCreate, before OnResume triggers the setup that uses it.
            this.RegisterSetupType<McAndroidSetup>();

            SetContentView(Resource.Layout.SplashView);
        }

        protected override void OnResume()
        {
            base.OnResume();

            _isResumed = true;
            Log.Debug("* SplashActivity {0} OnResume: Initializing MVX", Handle);
            // Runs on every resume; this activity is passed as the monitor whose
            // InitializationComplete is called once setup finishes.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).InitializeAndMonitor(this);
        }

        /// <summary>
        /// Will be called when MVX setup is complete. Used to start the workflow aggregator: the workflow
        /// aggregator starts when the MVX setup is complete so that the views and viewmodels managed by the
        /// workflow aggregator can be resolved properly.
        /// </summary>
        public async Task InitializationComplete()
        {
            if (_isResumed)
            {
                Log.Debug("* SplashActivity {0} InitializationComplete: Starting Aggregator", Handle);

                ImageHelper.Initialize(ApplicationContext);
                IIocContainer container = Setup.CreateContainer();
                DisplayMetrics metrics = Resources.DisplayMetrics;
                // Dimensions in dp, rounded, followed by dpi computed as density × 160; for
                // example, 1280×800 px at density 2 gives "640x400 320DPI".
                AppAnalytics._screenResolution = $"{Math.Round(metrics.WidthPixels / metrics.Density, 0):0}x{Math.Round(metrics.HeightPixels / metrics.Density, 0):0} {metrics.Density * 160:0}DPI";

                Log.Debug("* SplashActivity - Screen Resolution " + AppAnalytics._screenResolution);

                WorkflowAggregatorAndroid workflowAggregator = container.Resolve<WorkflowAggregatorAndroid>();
                workflowAggregator.Start();
            }
        }

        protected override void OnPause()
        {
            _isResumed = false;
            Log.Debug("* SplashActivity {0} OnPause", Handle);

            base.OnPause();
        }

        public void ShowFragment(ModelBase viewModel)
        {
            SafelyAccessUi(() =>
            {
                var trans = SupportFragmentManager.BeginTransaction();

                // There is an appropriate fragment
                var bc = (FragmentBase)SupportFragmentManager.FindFragmentByTag(_fragTag);
                if (bc != null)
                {
                    // The removal is staged in the same transaction that adds the replacement, so
                    // both happen in a single commit.
                    trans.Remove(bc);
                    FindViewById(Resource.Id.brandContainer).Visibility = ViewStates.Gone;
                }

                if (viewModel is UserAgreementViewModel)
                {
                    FindViewById(Resource.Id.brandContainer).Visibility = ViewStates.Visible;
                    bc = new LicenseFragment(viewModel as UserAgreementViewModel);
                    trans.Add(Resource.Id.brandContainer, bc, _fragTag);
                    trans.Commit();
                }
                else if (viewModel is CatalogSearchListMobileViewModel)
                {
                    bc = new BrandChoosingFragment(viewModel as CatalogSearchListMobileViewModel);
                    // Show adds the dialog fragment through this transaction and commits it, so no
                    // explicit Commit is needed; the dialog does not use brandContainer, which is
                    // not made visible in this branch.
                    bc.Show(trans, _fragTag);
                }
            }, "ShowFragment");
        }

        public void HideFragment()
        {
            SafelyAccessUi(() =>
            {
                var bc = SupportFragmentManager.FindFragmentByTag(_fragTag);
                if (bc != null)
                {
                    FindViewById(Resource.Id.brandContainer).Visibility = ViewStates.Gone;
                    FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                    transaction.Remove(bc);
                    transaction.Commit();
                }
            }, "HideFragment");
        }

        protected override void OnDestroy()
        {
            Log.Debug("* SplashActivity {0} OnDestroy", Handle);
            base.OnDestroy();
            // Disposes this managed wrapper after the base teardown has finished.
            Dispose();
        }

        public override void OnBackPressed()
        {
            // The base method is not called, so Back does nothing on this screen.
            Log.Debug("* SplashActivity {0} OnBackPressed, nope!", Handle);
        }
    }
}

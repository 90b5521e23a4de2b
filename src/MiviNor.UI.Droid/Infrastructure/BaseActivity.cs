/*
 * Tracks whether the activity may safely change its UI. It starts locked and is locked again when
 * instance state is saved. OnPostResume unlocks it, makes it MainApplication's current activity
 * and runs any actions that SafelyAccessUi queued while locked. Both OnCreate overloads initialise
 * ViewHelper with this activity after the base call.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class BaseActivity: FragmentActivity
    {
        private readonly string _logname;
        public bool StateLocked { get; private set; }

        public BaseActivity(): base() {
            // Locked from construction, so UI work requested before the first OnPostResume is
            // queued rather than run.
            StateLocked = true;
            _logname = GetType().Name;
        }

        protected BaseActivity(IntPtr javaReference, JniHandleOwnership transfer): base(javaReference, transfer) {
            StateLocked = true;
            _logname = GetType().Name;
        }

        protected override void OnCreate(Bundle savedInstanceState) {
            Log.Debug("* BaseActivity OnCreate - Init ViewHelper");
            base.OnCreate(savedInstanceState);
            ViewHelper.Init(this);
        }

        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) {
            Log.Debug("* BaseActivity OnCreate 2-arg - Init ViewHelper");
            base.OnCreate(savedInstanceState, persistentState);
            ViewHelper.Init(this);
        }

        protected override void OnPostResume() {
            Log.Debug("* {0}: OnPostResume", _logname);
            MainApplication.Instance.Activity = this;
            // Unlocked before the queued actions run, so an action that calls SafelyAccessUi
            // itself runs at once instead of being queued again.
            StateLocked = false;

            base.OnPostResume();
            
            if (ResumeAction != null) {
                Log.Debug("* {0}: OnPostResume - executing Action", _logname);
                ResumeAction();
            }
            // Cleared after the call so each queued action runs on one resume only.
            ResumeAction = null;
        }

        public void SafelyAccessUi(Action action, string logDescription = "...")
        {
            if (StateLocked) {
                Log.Debug("{0}: StateLocked, enqueuing {1}", _logname, logDescription);
                // Several calls combine into one multicast delegate, invoked in the order they
                // were queued.
                ResumeAction += action;
            }
            else {
                Log.Debug("{0}: performing {1} immediately", _logname, logDescription);
                action();
            }            
        }

        public event Action ResumeAction;

        protected override void OnSaveInstanceState(Bundle outState) {
            Log.Debug("* {0}: SaveInstanceState", _logname);
            // Locked before the base saves state; from here until the next OnPostResume,
            // SafelyAccessUi defers its actions.
            StateLocked = true;
            base.OnSaveInstanceState(outState);
        }
    }
}

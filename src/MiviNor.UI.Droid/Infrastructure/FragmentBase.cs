/*
 * A dialog fragment base that owns a lazily created MvvmCross Android binding context and records
 * its lifecycle for liveness checks. The fragment works either with its normal View or, when
 * DialogView is set, in dialog mode. FragmentView returns whichever of the two exists. OnDestroy
 * sets a flag that IsAlive reads, and OnDestroyView clears bindings. Subclasses check IsAlive
 * before they touch views. Top-level instances are retained across configuration changes.
 */
using System;
using System.Diagnostics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using static MiviNor.CommonMobile.Logger;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;

namespace MiviNor.UI.Droid.Infrastructure
{
    public class FragmentBase : DialogFragment, IMvxBindingContextOwner
    {
        /// <summary>
        /// Set in OnDestroy and never reset, so IsAlive stays false from then on.
        /// </summary>
        bool _destroyed;

        /// <summary>
        /// Stays null until the AndroidBindingContext getter, its setter or InitBindingContext sets
        /// it. IsAndroidBindingContextInitialized tests exactly this.
        /// </summary>
        MvxAndroidBindingContext _androidBindingContext;

        public FragmentBase()
        {
        }

        protected FragmentBase(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected void Debug(string value)
        {
            string debugString = string.Format("{0} {1}", GetType().Name, value);
            // Braces are doubled, as composite format strings need for literal braces, so a
            // message containing them is not read as placeholders.
            Log.Debug(debugString.Replace("{", "{{").Replace("}", "}}"));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Only top-level fragments are retained, because Android does not allow retaining
            // nested fragments.
            if (ParentFragment == null)
                RetainInstance = true;
        }

        public void DisposeObject<T1>(ref T1 obj) where T1 : Java.Lang.Object
        {
           FragmentHelper.DisposeObject(ref obj);
        }
        
        /// <summary>
        /// Root view of the dialog, the content that should match-parent. Has a meaning only if the fragment is used in the <see cref="DialogMode"/>.
        /// </summary>
        protected virtual View DialogView { get; set; }

        public View FragmentView
        {
            get { return View ?? DialogView; }
        }

        protected void SetContentViewsToMatchParent()
        {
            // Walks from DialogView up its parent chain and sets each height to MatchParent. It
            // stops before the dialog's decor view or at a parent that is not a View. Dialog must
            // already exist.
            for (View v = DialogView; v != null && v != Dialog.Window.DecorView; v = v.Parent as View)
                v.LayoutParameters.Height = ViewGroup.LayoutParams.MatchParent;
        }

        public bool DialogMode
        {
            get { return DialogView != null; }
        }

        public T2 GetControl<T2>(int id) where T2 : View
        {
             // When the id is not found, the lookup returns null rather than throwing.
             if (IsDetached || FragmentView == null)
                throw new ArgumentException("View unload");
            return FragmentView.FindViewById<T2>(id);
        }

        public bool IsAlive()
        {
            // All three must hold: not yet destroyed, a view exists, and the fragment is attached
            // to an activity.
            return !_destroyed && FragmentView != null && Activity != null;
        }

        public override void OnDestroy()
        {
            _destroyed = true;
            base.OnDestroy();
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // We shouldn't call RetainInstance = false here, because we can be in OnSaveInstanceState.
        }

        protected override void Dispose(bool disposing)
        {
            Debug("DISPOSE");

            base.Dispose(disposing);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Clear the bindings as soon as possible, because Android calls unnecessary onScroll events which leads to leaks
            if (IsAndroidBindingContextInitialized)
            {
                BindingContext.ClearAllBindings();
            }
        }

        protected bool IsAndroidBindingContextInitialized
        {
            get { return _androidBindingContext != null; }
        }

        protected MvxAndroidBindingContext AndroidBindingContext
        {
            get
            {
                // The lazy creation uses the activity's inflater, so Activity must not be null at
                // the first read.
                if (_androidBindingContext == null)
                {
                    _androidBindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(Activity.LayoutInflater));
                }

                return _androidBindingContext;
            }
            set { _androidBindingContext = value; }
        }

        protected void InitBindingContext(LayoutInflater inflater)
        {
            // Replaces any existing context with one built on the given inflater.
            _androidBindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(inflater));
        }

        public IMvxBindingContext BindingContext
        {
            get { return AndroidBindingContext; }
            // A value of any other context type is stored as null, and the next read then creates
            // a fresh context.
            set { AndroidBindingContext = value as MvxAndroidBindingContext; }
        }
    }
}

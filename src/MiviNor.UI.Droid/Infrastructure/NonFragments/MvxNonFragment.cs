/*
 * Gives a non-fragment an MvvmCross Android binding context, which is created on first use from
 * the context or replaced by one built from a given inflater, and clears all its bindings when the
 * view is destroyed.
 */
using Android.Content;
using Android.Views;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;
using static MiviNor.CommonMobile.Logger;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;

namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    abstract class MvxNonFragment : NonFragment, IMvxBindingContextOwner
    {
        protected MvxNonFragment(INonFragmentLifecycleProvider lifecycleProvider) : base(lifecycleProvider)
        {
            // The one-argument constructor uses the lifecycle provider as the Context when it is
            // one; otherwise Context stays null and an error is logged.
            Context = lifecycleProvider as Context;
            if (Context == null)
            {
                Log.Error("MvxNonFragment: used one-param constructor, but Context is null!");
            }
        }

        protected MvxNonFragment(INonFragmentLifecycleProvider lifecycleProvider, Context context)
            : base(lifecycleProvider)
        {
            Context = context;
        }

        protected Context Context { get; }

        private MvxAndroidBindingContext _androidBindingContext;
        protected MvxAndroidBindingContext AndroidBindingContext
        {
            get
            {
                // Created on first access with an inflater obtained from Context, then reused
                // until it is replaced.
                return _androidBindingContext
                       ?? (_androidBindingContext = new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Context))));
            }
            set
            {
                _androidBindingContext = value;
            }
        }

        protected void InitBindingContext(LayoutInflater inflater, Context context)
        {
            // Replaces any existing binding context with one that uses the given inflater and
            // context.
            _androidBindingContext = new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(inflater));
        }

        /// <summary>
        /// A value that is not an MvxAndroidBindingContext sets the field to null, so the next read
        /// creates a fresh default context.
        /// </summary>
        public IMvxBindingContext BindingContext { get { return AndroidBindingContext; } set { AndroidBindingContext = value as MvxAndroidBindingContext; } }

        public override void OnDestroyView()
        {
            // Does nothing if no binding context was ever created, so no context is built just to
            // clear it.
            _androidBindingContext?.ClearAllBindings();
        }
    }
}

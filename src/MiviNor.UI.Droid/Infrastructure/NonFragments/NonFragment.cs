/*
 * Hosts a view without the platform fragment machinery. The lifecycle provider's lock, unlock and
 * destroy events are forwarded through weak handlers to the lock hooks and to view teardown.
 * Attach and Detach add or remove the lazily created view in a parent. Events are ignored while no
 * view exists; Attach raises an unlock at once when the provider is not locked, and Detach raises
 * a lock first, so subclasses see an unlock after attaching and a lock before removal.
 */
using System;
using Android.Views;
using MiviNor.CommonMobile.Helpers;
using MiviNor.UI.Droid.Infrastructure;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    public abstract class NonFragment : IDisposable
    {
        private readonly INonFragmentLifecycleProvider _lifecycleProvider;
        private bool _isLocked;

        public View View { get; set; }

        protected NonFragment(INonFragmentLifecycleProvider lifecycleProvider)
        {
            _lifecycleProvider = lifecycleProvider;
            // The handlers receive the instance as their first argument instead of capturing it,
            // and the subscriptions go through WeakEventManager.
            WeakEventManager.SetAnyHandler(this, h => { lifecycleProvider.UILocked += h; }, h => { lifecycleProvider.UILocked -= h; }, (r, e) =>
            {
                if (r.View != null)
                {
                    r._isLocked = true;
                    r.OnUILocked();
                }
            });
            WeakEventManager.SetAnyHandler(this, h => { lifecycleProvider.UIUnlocked += h; }, h => { lifecycleProvider.UIUnlocked -= h; }, (r, e) =>
            {
                if (r.View != null)
                {
                    r._isLocked = false;
                    r.OnUIUnlocked();
                }
            });
            // Destroy tears down the view state and clears View, so a later Dispose does not repeat it.
            WeakEventManager.SetAnyHandler(this, h => { lifecycleProvider.UIDestroyed += h; }, h => { lifecycleProvider.UIDestroyed -= h; }, (r, e) =>
            {
                if (r.View != null)
                {
                    r.OnDestroyView();
                    r.View = null;
                }
            });
        }

        public abstract View OnCreateView(LayoutInflater inflater, ViewGroup parent);
        public abstract void OnDestroyView();

        public virtual void Attach(ViewGroup parent)
        {
            // The view is created once and reused on later attaches until a destroy event or
            // Dispose clears it.
            if (View == null)
            {
                Debug("Attach: Creating view");
                View = OnCreateView(LayoutInflater.From(parent.Context), parent);
            }
            else
            {
                Debug("Attach");
            }

            parent.AddView(View);
            OnAttach();

            // A view attached while the provider is already unlocked gets no later unlock event,
            // so OnUIUnlocked is raised here instead.
            if (!_lifecycleProvider.IsUILocked)
            {
                OnUIUnlocked();
            }
        }

        public virtual void Detach()
        {
            // Mirrors Attach: if the provider is not locked, subclasses get OnUILocked before the
            // view is removed.
            if (!_lifecycleProvider.IsUILocked)
                OnUILocked();

            var parent = View.Parent as ViewGroup;

            if (parent != null)
            {
                Debug("Detach: Removing view");
            }
            else
            {
                Debug("Detach");
            }

            parent?.RemoveView(View);
            OnDetach();
        }

        protected virtual void OnAttach()
        {
        }

        protected virtual void OnUILocked()
        {
        }

        protected virtual void OnUIUnlocked()
        {
        }

        protected virtual void OnDetach()
        {
        }

        /// <summary>
        /// The view exists from the first Attach until a destroy event or Dispose clears it.
        /// </summary>
        public virtual bool IsAlive()
        {
            return View != null;
        }

        public TView FindViewById<TView>(int id) where TView : View
        {
            var root = View;
            // Returns null when no view exists yet.
            return root == null ? null : root.FindViewById<TView>(id);
        }

        public View FindViewById(int id)
        {
            return FindViewById<View>(id);
        }

        public bool IsAttached
        {
            get { return View?.Parent != null; }
        }

        public bool IsUILocked
        {
            get { return _isLocked; }
        }

        public virtual void Dispose()
        {
            if (View != null)
            {
                // Detaches only if the view still has a parent, then destroys the view state once;
                // a second Dispose finds View null and does nothing.
                if (IsAttached)
                    Detach();
                OnDestroyView();
                View = null;
            }
        }

        protected void Debug(string value, params object[] args)
        {
            // The message is prefixed with the runtime type name; for example, "Show" from a
            // subclass named Foo becomes "Foo: Show".
            var name = GetType().Name + ": " + value;
            Log.Debug(name, args);
        }
    }
}

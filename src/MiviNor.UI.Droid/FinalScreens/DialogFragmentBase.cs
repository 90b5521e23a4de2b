/*
 * Base for dialog fragments that own an MvvmCross binding context and show a wait message through
 * the shared workflow aggregator. ShowWaitMessage hands the aggregator the task of a fresh
 * TaskCompletionSource, and HideWaitMessage completes that task; only one source is held at a
 * time. The binding context is built lazily from the activity's inflater unless a subclass first
 * calls InitBindingContext with an inflater of its own.
 */
using System.Threading.Tasks;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Android.Support.V4.App;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.Bootstrapper;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.FinalScreens
{
    public abstract class DialogFragmentBase : DialogFragment, IMvxBindingContextOwner
    {
        /// <summary>
        /// Resolved from the container while the instance is constructed, so the container must be
        /// set up before any subclass is created.
        /// </summary>
        readonly IWorkflowAggregator _workflowAggregator = Container.Resolve<IWorkflowAggregator>();

        /// <summary>
        /// Non-null only while a wait message started here is pending.
        /// </summary>
        TaskCompletionSource<bool> _taskCompletionSource;

        public void ShowWaitMessage(string message)
        {
            if (_taskCompletionSource != null)
            {
                // Log this since this should not happen, it is recoverable but we want to know
                Log.Debug("DialogFragmentBase ShowWaitMessage: Found a TCS with task {0}, taking over.",_taskCompletionSource.Task.Id);
                // The previous task is completed before the field is replaced, so the earlier
                // message is not left waiting on a task nothing can finish.
                HideWaitMessage();
            }

            // Create a new TCS for the new task
            _taskCompletionSource = new TaskCompletionSource<bool>();

            // Remove (end) the message once the task completes
            _workflowAggregator.StartLoading(_taskCompletionSource.Task, message);
        }

        public void HideWaitMessage()
        {
            if (_taskCompletionSource != null)
            {
                // Marks the task as complete, triggers show to stop showing
                _taskCompletionSource.TrySetResult(true);
                // Clearing the field makes repeated calls do nothing.
                _taskCompletionSource = null;
            }
        }

        protected bool IsAndroidBindingContextInitialized => _androidBindingContext != null;
        private MvxAndroidBindingContext _androidBindingContext;
        protected MvxAndroidBindingContext AndroidBindingContext
        {
            // Built with the activity's inflater on first read; Activity must already be attached
            // then, or reading Activity.LayoutInflater fails.
            get => _androidBindingContext ?? (_androidBindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(Activity.LayoutInflater)));
            set => _androidBindingContext = value;
        }

        protected void InitBindingContext(LayoutInflater inflater)
        {
            // Replaces any existing context, so subclasses call this before inflating views that
            // should bind through the given inflater.
            _androidBindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(inflater));
        }

        public IMvxBindingContext BindingContext
        {
            get => AndroidBindingContext;
            // A context of any other type becomes null here, and the next read then builds a fresh
            // default one.
            set => AndroidBindingContext = value as MvxAndroidBindingContext;
        }
        
    }
}

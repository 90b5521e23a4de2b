/*
 * Binds a view to a model that arrives as a task. Once the view exists and the UI is unlocked, a
 * one-time view setup runs. The model is then delivered at once if the task has finished, or from
 * a continuation when it does. Delivery is deferred while the UI is locked and resumes on the next
 * unlock; the final step runs on the dispatcher, where exception messages from the parent model or
 * the model itself are handled before the subclass receives the model. Both one-time flags are
 * reset when the view is destroyed, so a recreated view repeats setup and loading.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.Logger;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using ModelBase = MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase;

namespace MiviNor.UI.Droid.Infrastructure.NonFragments
{
    abstract class ModelNonFragment<T> : MvxNonFragment where T : class
    {
        /// <summary>
        /// Guards the locked check and the reset of the load-requested flag in OnModelLoaded.
        /// </summary>
        private readonly object _modelLoadingPendingLock = new object();
        protected readonly IDispatcherContext DispatcherContext;

        /// <summary>
        /// Set once a load is requested for the current view; cleared when the view is destroyed or
        /// when a load arrives while the UI is locked.
        /// </summary>
        private bool _modelLoadRequested;
        private bool _viewSetUp;

        /// <summary>
        /// When true, OnModelLoadedOnUiThread also runs for a null model, and the default
        /// OnExceptionMessage lets loading continue after an exception message.
        /// </summary>
        protected bool RaiseModelLoadedOnNull { get; set; }

        protected ModelNonFragment(INonFragmentLifecycleProvider lifecycleProvider, Task<T> model, ModelBase parentModel = null)
            : base(lifecycleProvider)
        {
            ParentModel = parentModel;
            ModelTask = model;
            DispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
        }

        public Task<T> ModelTask { get; set; }

        public T DataContext
        {
            // Returns null when the binding context holds something that is not a T.
            get { return AndroidBindingContext.DataContext as T; }
            set { AndroidBindingContext.DataContext = value; }
        }

        public ModelBase ParentModel { get; set; }

        public override void Attach(ViewGroup parent)
        {
            // A model task is required here because unlocking, which can follow straight from base
            // Attach, reads ModelTask.
            if (ModelTask == null)
            {
                throw new InvalidOperationException("Cannot attach a NonFragment without a model");
            }

            base.Attach(parent);
        }

        protected override void OnUIUnlocked()
        {
            base.OnUIUnlocked();

            // Initial setup runs before any model delivery, so subclasses can prepare the views
            // that the model load will fill.
            if (!_viewSetUp)
            {
                Debug("OnUIUnlocked Initial setup.");
                OnInitialViewSetup();
                _viewSetUp = true;
            }

            if (!_modelLoadRequested)
            {
                _modelLoadRequested = true;

                // A finished task is handled inline within this call; otherwise the continuation
                // runs when the task completes, and it is skipped if the task is canceled.
                if (ModelTask.IsCompleted)
                {
                    Debug("OnUIUnlocked Model is ready, loading.");
                    OnModelLoadedWithExceptionHandling(ModelTask);
                }
                else
                {
                    Debug("OnUIUnlocked Model is not ready, scheduling.");
                    ModelTask.ContinueWith(OnModelLoadedWithExceptionHandling,
                        TaskContinuationOptions.NotOnCanceled);
                }
            }
            else
            {
                Debug("OnUIUnlocked Model load has already been requested.");
            }

        }

        protected abstract void OnModelLoadedOnUiThread(T model);

        public abstract void OnInitialViewSetup();

        private void OnModelLoadedWithExceptionHandling(Task<T> modelFinishedTask)
        {
            // A continuation that completes after the view was destroyed does nothing.
            if (!IsAlive())
            {
                return;
            }

            try
            {
                // Result rethrows a faulted task's exceptions wrapped in an AggregateException.
                OnModelLoaded(modelFinishedTask.Result);
            }
            catch (AggregateException ae)
            {
                Debug("OnStart ModelTask continuation AggregateException");
                // Joins every inner message, each followed by a carriage return and line feed; for
                // the messages "A" and "B" the text is "A\r\nB\r\n".
                string msgControl = ae.Flatten().InnerExceptions.Aggregate("", (current, ex) => current + (ex.Message + "\r\n"));
                DispatcherContext.BeginInvoke(() =>
                {
                    if (IsAlive())
                    {
                        // The out value is required by the signature and is discarded here, since
                        // no model is loaded after a failure.
                        bool _;
                        OnExceptionMessage(new ExceptionMessageViewModel {Message = msgControl}, out _);
                    }
                });
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _modelLoadRequested = false;
            _viewSetUp = false;
        }

        protected virtual void OnModelLoaded(T model)
        {
            lock (_modelLoadingPendingLock)
            {
                // If the UI was locked while the model was loading, resetting the flag lets the
                // next OnUIUnlocked request the load again.
                if (IsUILocked)
                {
                    Debug("OnModelLoaded UI is locked, postponing model load");
                    _modelLoadRequested = false;
                    return;
                }
                else
                {
                    Debug("OnModelLoaded UI is unlocked, invoking main thread");
                }
            }

            if (!IsAlive())
            {
                Debug("OnModelLoaded Is NOT Alive!");
                return;
            }

            // Everything below runs later on the dispatcher, so liveness is checked again there.
            DispatcherContext.BeginInvoke(() =>
            {
                if (!IsAlive())
                {
                    Debug("OnModelLoadedOnUIThread->RunOnUIThread Is NOT Alive!");
                    return;
                }

                Debug("OnModelLoaded continue on UI thread");

                // Starts true; only an exception message can change it, through
                // OnExceptionMessage.
                bool arg = true;
                // The parent model's exception message is checked first; the model's own message
                // is checked only when the parent has none.
                if (ParentModel != null && ParentModel.ExceptionMessage != null)
                {
                    Debug("OnModelLoaded Found an ExceptionMessage in ParentModel");
                    OnExceptionMessage(ParentModel.ExceptionMessage, out arg);
                }
            
                else if (model is IExceptionContainer && ((IExceptionContainer)model).ExceptionMessage != null)
                {
                    Debug("OnModelLoaded Found an ExceptionMessage in IExceptionContainer");
                    OnExceptionMessage(((IExceptionContainer)model).ExceptionMessage, out arg);
                }
            
                // With the defaults, a non-null model with no exception message is loaded, and a
                // null model is skipped unless RaiseModelLoadedOnNull is set.
                if (arg && (model != null || RaiseModelLoadedOnNull))
                {
                    Debug("OnModelLoaded Loading model in UI thread");
                    try
                    {
                        if (!IsAlive())
                        {
                            return;
                        }

                        var iModel = model as IModel;
                        // A model that exposes a navigation bar model pushes it to the main
                        // activity before the subclass sees the model.
                        if (iModel != null && iModel.NavigationBarModel != null && MainActivity.Instance != null)
                        {
                            MainActivity.Instance.SetNavigation(iModel.NavigationBarModel);
                        }

                        OnModelLoadedOnUiThread(model);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the subclass's handler are written to the debug log and
                        // not rethrown.
                        Debug(ex.ToString());
                    }
                }
                else
                {
                    Debug("OnModelLoaded Model is null, did nothing");
                }
            });
        }

        protected virtual void OnExceptionMessage(object message, out bool arg)
        {
            // By default, loading continues after an exception message only when
            // RaiseModelLoadedOnNull is true; overrides can decide otherwise.
            arg = RaiseModelLoadedOnNull;
        }
    }
}

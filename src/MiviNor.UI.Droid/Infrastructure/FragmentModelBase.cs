/*
 * A fragment base that waits on a model task and shows its result on the UI thread once the
 * fragment is resumed and alive. OnStart runs the initial view setup and attaches a continuation
 * to ModelTask. If the task finishes while the fragment is not resumed, OnModelLoaded sets a
 * pending flag, and OnResume picks it up under the same lock. Task faults, exception messages on
 * the parent model or on the model, and exceptions thrown during display all go to
 * OnExceptionMessage or DisplayExceptionMessage. These replace the fragment's content with a
 * message view, or fall back to an alert dialog. BindingLoadingTask separately reports a binding
 * task's running state. The Taskbar subclass also publishes a new-screen event for its model.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.EventAggregator;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using MiviNor.UI.Droid.FinalScreens;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using ExceptionMessageViewModel = MiviNor.Client.Infrastructure.ViewModels.ExceptionMessageViewModel;
using NotificationMessageViewModel = MiviNor.Client.Infrastructure.ViewModels.NotificationMessageViewModel;
using MvvmCross.Base;

namespace MiviNor.UI.Droid.Infrastructure
{
    public abstract class FragmentModelBase<T> : FragmentBase where T : class
    {
        /// <summary>
        /// An ExceptionMessage here takes precedence over one carried by the model itself.
        /// </summary>
        protected ModelBase ParentModel;

        /// <summary>
        /// True when the model finished while the fragment was not resumed. It is read and written
        /// only under _modelLoadingPendingLock.
        /// </summary>
        bool _modelLoadingPending;
        readonly object _modelLoadingPendingLock = new object();

        /// <summary>
        /// Set after the model has been handed to the UI, even if display threw. Cleared in
        /// OnDestroyView, so a recreated view gets setup and loading again.
        /// </summary>
        bool _modelDisplayed;
        
        Task _bindingLoadingTask;

        /// <summary>
        /// Kept so OnStart does not attach a second continuation while an earlier one is still
        /// running.
        /// </summary>
        Task _modelLoadingContinuation;

        /// <summary>
        /// When true, OnModelLoadedOnUiThread is also called with a null model.
        /// </summary>
        protected bool RaiseModelLoadedOnNull;

        /// <summary>
        /// Sets up initial non-data-dependent views; fired from OnStart while the model is not displayed.
        /// </summary>
        public abstract void OnInitialViewSetup();

        /// <summary>
        /// Fired after the ModelTask has finished. Fires on the UI thread.
        /// Use this to assign values to the view's controls.
        /// </summary>
        protected abstract void OnModelLoadedOnUiThread(T model);

        protected FragmentModelBase(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Reads return null until a binding context exists. Setting a non-null value before then
        /// throws, and setting null is ignored.
        /// </summary>
        protected T DataContext
        {
            get
            {
                if (IsAndroidBindingContextInitialized)
                    return BindingContext.DataContext as T;
                else
                    return null;
            }
            set
            {
                if (IsAndroidBindingContextInitialized)
                {
                    BindingContext.DataContext = value;
                }
                else if (value != null)
                {
                    throw new InvalidOperationException("Call InitBindingContext before accessing DataContext.");
                }
            }
        }

        protected FragmentModelBase(Task<T> model, ModelBase parentModel = null)
        {
            ParentModel = parentModel;
            ModelTask = model;
        }

        public Task<T> ModelTask { get; protected set; }

        public virtual Task BindingLoadingTask
        {
            get { return _bindingLoadingTask; }
            set
            {
                // While the fragment is not alive, the assignment is dropped and the previous task
                // stays stored.
                if (!IsAlive())
                    return;

                _bindingLoadingTask = value;

                // A null or already finished task is reported as not running, with justStopped
                // false.
                if (value == null || value.IsCompleted)
                {
                    FragmentView.Post(() =>
                    {
                        if (IsAlive())
                        {
                            OnLoadingTaskStateChanged(false, justStopped: false);
                        }
                    });
                }
                else
                {
                    FragmentView.Post(() =>
                    {
                        if (IsAlive())
                        {
                            OnLoadingTaskStateChanged(true, justStopped: false);
                        }
                    });
                    // The continuation runs off the UI thread, so the report is posted to the
                    // view. The comparison with the current field suppresses the stop report for a
                    // task that a newer assignment has replaced.
                    value.ContinueWith(t =>
                    {
                        if (t == _bindingLoadingTask && IsAlive())
                        {
                            FragmentView.Post(() =>
                            {
                                if (IsAlive())
                                {
                                    OnLoadingTaskStateChanged(false, justStopped: true);
                                }
                            });
                        }
                    });
                }
            }
        }

        protected virtual void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);

            // Only throws when the model task is missing and IsAlive is also true.
            if (ModelTask == null && IsAlive())
            {
                throw new InvalidOperationException("Can not attach a fragment without a model!");
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            if (!_modelDisplayed)
            {
                // Initial setup runs on every start until the model has been displayed.
                OnInitialViewSetup();
            }
            else
            {
                Debug("OnStart Either model is displayed or is already scheduled to load.");
            }
            // A continuation is attached only if nothing is displayed or pending and no earlier
            // continuation is still running. A canceled model task skips the handler.
            if (!_modelDisplayed && !_modelLoadingPending && (_modelLoadingContinuation == null || _modelLoadingContinuation.IsCompleted))
            {
                _modelLoadingContinuation = ModelTask.ContinueWith(OnModelLoadedWithExceptionHandling, TaskContinuationOptions.NotOnCanceled);
            }
        }

        /// <summary>
        /// Runs as a task continuation. Result rethrows a task fault as an AggregateException, and
        /// that exception is turned into a message on the UI thread.
        /// </summary>
        void OnModelLoadedWithExceptionHandling(Task<T> modelFinishedTask)
        {
            if (!IsAlive())
                return;
            try
            {
                OnModelLoaded(modelFinishedTask.Result);
            }
            catch (AggregateException e)
            {
                Debug("OnStart ModelTask continuation AggregateException");
                var message = "";
                // Each flattened inner message is followed by a line break, so inner messages "A"
                // and "B" give "A\r\nB\r\n".
                foreach (var ex in e.Flatten().InnerExceptions)
                {
                    message = message + ex.Message + "\r\n";
                }
                Activity.RunOnUiThread(() =>
                {
                    if (!IsAlive())
                        return;
                    bool cont;
                    // The out flag is ignored here, since there is no model to show after a fault.
                    OnExceptionMessage(new ExceptionMessageViewModel
                    {
                        Message = message
                    }, out cont);
                });
            }
        }
        
        public override void OnResume()
        {
            // base.OnResume runs inside the lock, so the resumed state and the pending flag change
            // together with OnModelLoaded's check. The nested lock taken by OnModelLoaded on the
            // same thread is allowed.
            lock (_modelLoadingPendingLock)
            {
                base.OnResume();

                if (_modelLoadingPending)
                {
                    Debug("OnResume, found a reminder, loading model");
                    // ModelTask has already completed at this point, so reading its Result does
                    // not block.
                    OnModelLoadedWithExceptionHandling(ModelTask);
                }
            }
        }

        protected virtual void OnModelLoaded(T model)
        {
            lock (_modelLoadingPendingLock)
            {
                // A resumed fragment clears the reminder and goes on. Otherwise the reminder is
                // set and OnResume finishes the work.
                if (IsResumed)
                {
                    _modelLoadingPending = false;
                }
                else
                {
                    // resumed state should change between calls to this method
                    // if fails, we will handle the model at OnResume method
                    Debug("OnModelLoaded Not resumed, setting a reminder");
                    _modelLoadingPending = true;
                    return;
                }
            }

            if (!IsAlive())
            {
                Debug("OnModelLoaded Is NOT Alive!");
                return;
            }

            // Liveness is checked again on the UI thread, because the fragment may have been
            // destroyed before the posted action runs.
            Activity.RunOnUiThread(() =>
            {
                if (!IsAlive())
                {
                    Debug("OnModelLoadedOnUIThread->RunOnUIThread Is NOT Alive!");
                    return;
                }
                bool cont = true;
                // The exception handler decides through cont whether the model is still shown. The
                // base handlers always set it to false, so by default any exception message stops
                // OnModelLoadedOnUiThread.
                if (ParentModel != null && ParentModel.ExceptionMessage != null)
                {
                    Debug("OnModelLoaded Found an ExceptionMessage in ParentModel");
                    OnExceptionMessage(ParentModel.ExceptionMessage, out cont);
                }
                else if (model is IExceptionContainer && ((IExceptionContainer)model).ExceptionMessage != null)
                {
                    Debug("OnModelLoaded Found an ExceptionMessage in IExceptionContainer");
                    OnExceptionMessage(((IExceptionContainer)model).ExceptionMessage, out cont);
                }
                if (cont && (model != null || RaiseModelLoadedOnNull))
                {
                    Debug("OnModelLoaded Loading model in UI thread");
                    try
                    {
                        if (!IsAlive())
                            return;

                        var modelObj = model as IModel;
                        // The activity's navigation bar is updated from the model before the
                        // subclass fills its views.
                        if (modelObj != null && modelObj.NavigationBarModel != null && MainActivity.Instance != null)
                        {
                            MainActivity.Instance.SetNavigation(modelObj.NavigationBarModel);
                        }
                        OnModelLoadedOnUiThread(model);
                    }
                    catch (Exception e)
                    {
                        Debug(e.ToString());
                        bool callOnModelLoadedOnUiThreadAfterwards;
                        // An exception from the subclass display code replaces the content with an
                        // exception view instead of leaving the fragment half filled.
                        DisplayExceptionMessage(new ExceptionMessageViewModel()
                        {
                            Message = e.Message
                        }, out callOnModelLoadedOnUiThreadAfterwards);
                    }
                    _modelDisplayed = true;
                }
                else
                {
                    Debug("OnModelLoaded Model is null, did nothing");
                }
            });
        }

        public override void OnPause()
        {
            Debug("OnPause");
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Reset so the next OnStart runs initial setup again and attaches a fresh
            // continuation.
            _modelDisplayed = false;
        }

        public override void OnDestroy()
        {
            ModelTask = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Dispatches on the runtime type. An unrecognised object shows a generic error dialog and
        /// reports false.
        /// </summary>
        protected virtual void OnExceptionMessage(object exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            if (exceptionMessage is ExceptionMessageViewModel)
            {
                DisplayExceptionMessage((ExceptionMessageViewModel)exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
            }
            else if (exceptionMessage is NotificationMessageViewModel)
            {
                DisplayNotificationMessage((NotificationMessageViewModel)exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
            }
            else if (exceptionMessage is CommonMobile.NotificationScreenViewModel)
            {
                DisplayNotificationScreen((CommonMobile.NotificationScreenViewModel)exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
            }
            else
            {
                callOnModelLoadedOnUiThreadAfterwards = false;
                ShowDialogWithOkButton(ClientLocalizableResources.Resource.Error, ClientLocalizableResources.Resource.UnknownError);
            }
        }

        protected void ShowDialogWithOkButton(string title, string message)
        {
            // The empty OK handler only lets the button close the dialog.
            new AlertDialog.Builder(Activity)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(ClientLocalizableResources.Resource.OK, (s, e) => { })
                .Show();
        }

        protected void ShowDialogWithOkButton(string title, View view)
        {
            var alertBuilder = new AlertDialog.Builder(Activity);
            alertBuilder.SetView(view);
            alertBuilder.SetTitle(title);
            alertBuilder.SetPositiveButton(ClientLocalizableResources.Resource.OK, (o, arg) => { });
            var msgDialog = alertBuilder.Create();
            msgDialog.DismissEvent += (s, e) =>
            {
                // Clears the lambda's captured reference to the view when the dialog closes.
                view = null;
            };
            msgDialog.Show();
        }

        protected virtual void DisplayExceptionMessage(ExceptionMessageViewModel exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            callOnModelLoadedOnUiThreadAfterwards = false;
            
            // By default the container is FragmentView as a ViewGroup. It is null when there is no
            // view or the view is not a group, and then the message goes into a dialog. Otherwise
            // every existing child is hidden and the message view is appended, so it visually
            // replaces the content.
            var root = GetExceptionContainer(exceptionMessage);
            // attachToRoot is false because the view is added to root explicitly below.
            var view = CreateExceptionMessageView(exceptionMessage, root, false);

            if (root == null)
            {
                ShowDialogWithOkButton(ClientLocalizableResources.Resource.Error, view);
            }
            else
            {
                for (var i = 0; i < root.ChildCount; i++)
                {
                    root.GetChildAt(i).Visibility = ViewStates.Gone;
                }
                root.AddView(view);
            }
        }

        protected virtual View CreateExceptionMessageView(ExceptionMessageViewModel model, ViewGroup root, bool attachToRoot)
        {
            return ApplicationHelper.CreateExceptionMessageView(model, Activity.LayoutInflater, root, attachToRoot);
        }

        protected virtual void DisplayNotificationMessage(NotificationMessageViewModel exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            callOnModelLoadedOnUiThreadAfterwards = false;

            // Same routing as DisplayExceptionMessage. The fallback dialog also uses the Error
            // title.
            var root = GetExceptionContainer(exceptionMessage);
            var view = CreateNotificationMessageView(exceptionMessage, root, false);


            if (root == null)
            {
                ShowDialogWithOkButton(ClientLocalizableResources.Resource.Error, view);
            }
            else
            {
                for (int i = 0; i < root.ChildCount; i++)
                {
                    root.GetChildAt(i).Visibility = ViewStates.Gone;
                }
                root.AddView(view);
            }
        }

        protected virtual View CreateNotificationMessageView(NotificationMessageViewModel model, ViewGroup root, bool attachToRoot)
        {
            return ApplicationHelper.CreateNotificationMessageView(model, Activity.LayoutInflater, root, attachToRoot);
        }

        protected virtual void DisplayNotificationScreen(CommonMobile.NotificationScreenViewModel exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            callOnModelLoadedOnUiThreadAfterwards = false;
            // A notification screen is handed to the workflow aggregator resolved from the
            // container, instead of being drawn inside this fragment.
            Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().ShowNotificationScreen(exceptionMessage);
        }

        /// <summary>
        /// Subclasses can override this to place messages inside a more specific part of the
        /// layout.
        /// </summary>
        protected virtual ViewGroup GetExceptionContainer(object exceptionMessage)
        {
            return FragmentView as ViewGroup;
        }
    }

    public abstract class FragmentModelBaseTaskbar<T> : FragmentModelBase<T> where T : class, IModel
    {
        protected FragmentModelBaseTaskbar(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected FragmentModelBaseTaskbar(Task<T> model, ModelBase parentModel = null, bool raiseNewScreenEvent = true)
            : base(model, parentModel)
        {
            // The model task must not be null when the event is raised. The event carries a task
            // that exposes the result as IModel.
            if (raiseNewScreenEvent)
                Hub.Publish(new NewScreenPushedEvent(this, model.ContinueWithSynchronously(x => (IModel)x.Result)));
        }
    }
}

/*
 * Task utilities for the mobile client: starting background work, chaining continuations, waiting
 * on tasks, and sending actions to the UI thread through a lazily resolved IDispatcherContext.
 * Failures in started tasks and in ContinueWithAndHandleExceptions continuations go through
 * HandleExceptionShouldThrow, which logs the error, may show a notification, and decides whether
 * the exception is rethrown. StartNewLongRunning records its task in a thread-local LastTask. The
 * ComplexTask overloads poll task-producing functions until no unfinished work remains, a
 * terminate predicate holds, or a limit in seconds passes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;

namespace MiviNor.CommonMobile.Helpers
{

    /// <summary>
    /// Task helper which handles ui thread dispatching of tasks and task result wrappers
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// Resolved on the first use of DispatcherContext and then kept for the life of the
        /// process.
        /// </summary>
        static IDispatcherContext _dispatcherContext;
        /// <summary>
        /// Because the field is thread-static, each thread sees only the task that it last started
        /// through StartNewLongRunning.
        /// </summary>
        [ThreadStatic]
        static Task _lastTask;
        public static Action<AggregateException> ExceptionHandler { get; set; }

        static IDispatcherContext DispatcherContext => _dispatcherContext
                ?? (_dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>());

        /// <summary>
        /// Records TaskHelper2.LastException before waiting, so an exception logged during the wait
        /// can be told apart from an older one.
        /// </summary>
        public static void WaitAndCheckForLoggedExceptions(this Task task)
        {
            var lastTaskException = TaskHelper2.LastException;
            try
            {
                task.Wait();
            }
            catch (AggregateException aggEx)
            {
                //TaskHelper2 might still be catching the internal exception
                System.Threading.Thread.Sleep(50);

                foreach (var inner in aggEx.InnerExceptions)
                {
                    // When an inner exception is a cancellation and TaskHelper2.LastException has
                    // changed since the wait began, that newer exception is thrown instead of the
                    // aggregate. Otherwise the original AggregateException is rethrown.
                    if (inner is System.Threading.Tasks.TaskCanceledException)
                    {
                        var currentTaskException = TaskHelper2.LastException;
                        if (!ReferenceEquals(lastTaskException, currentTaskException))
                            throw currentTaskException;
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Run the action on the ui thread in the background.
        /// </summary>
        public static void BeginInvokeOnUIThread(Action action)
        {
            DispatcherContext.BeginInvoke(action);
        }

        /// <summary>
        /// Runs the action on the ui thread and waits for its completion.
        /// </summary>
        public static void InvokeOnUIThread(Action action)
        {
            DispatcherContext.Invoke(action);
        }

        public static Lazy<T> Lazy<T>(Func<T> action)
        {
            return new Lazy<T>(action);
        }

        /// <summary>
        /// The task is created and started only when Value is first read; later reads return the
        /// same task.
        /// </summary>
        public static Lazy<Task<T>> CreateLazyTask<T>(Func<T> action)
        {
            //StartNew immediately starts execution, which isn't what we want.
            return new Lazy<Task<T>>(()=> Task.Factory.StartNew(action));
        }

        /// <summary>
        /// The continuation is attached to the antecedent only when Value is first read, so nothing
        /// is scheduled until then.
        /// </summary>
        public static Lazy<Task<T>> ContinueWithLazy<T1, T>(this Task<T1> task,
            Func<Task<T1>, T> action)
        {
            return new Lazy<Task<T>>(() => task.ContinueWith(action));
        }

        public static Task<T> FromResult<T>(T result)
        {
            return TaskHelper3.FromResult(result);
        }

        public static Task CompletedTask => TaskHelper3.CompletedTask;

        /// <summary>
        /// ExecuteSynchronously asks the scheduler to run the continuation on the thread that
        /// completes the antecedent. In this overload, an exception from the action faults the
        /// returned task; the other overloads log it.
        /// </summary>
        public static Task<T> ContinueWithSynchronously<T1, T>(this Task<T1> task, Func<Task<T1>, T> action)
        {
            return task.ContinueWith(x => action(x), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Attaches a continuation that only reads IsFaulted and discards it. The method returns
        /// void, so callers cannot see the outcome.
        /// </summary>
        public static void SwallowExceptions(this Task task)
        {
            task.ContinueWithSynchronously(x =>
            {
                var y = x.IsFaulted;
                //OH WOW SWALLOWED
            });
        }
        /// <summary>
        /// Exceptions from the action are logged, and the returned task completes normally.
        /// </summary>
        public static Task ContinueWithSynchronously<T1>(this Task<T1> task, Action<Task<T1>> action)
        {
            return task.ContinueWith(x =>
            {
                try
                {
                    action(x);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Exception during task execution {0}", ex);
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }
        /// <summary>
        /// When the action throws, the error is logged and the result is default(T), so a failure
        /// looks the same as a real default value.
        /// </summary>
        public static Task<T> ContinueWithSynchronously<T>(this Task task, Func<Task, T> action)
        {
            return task.ContinueWith(x =>
            {
                try
                {
                    return action(x);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Exception during task execution {0}", ex);
                    return default(T);
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }
        public static Task ContinueWithSynchronously(this Task task, Action<Task> action)
        {
            return task.ContinueWith(x =>
            {
                try
                {
                    action(x);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Exception during task execution {0}", ex);
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }


        public static T GetValue<T>(this Lazy<T> lazy)
        {
            return lazy.Value;
        }

        /// <summary>
        /// Wait throws AggregateException if the task faulted or was cancelled, so Result is read
        /// only for a successful task.
        /// </summary>
        public static T WaitForResult<T>(this Task<T> task)
        {
            task.Wait();
            return task.Result;
        }
        /// <summary>
        /// A null task is skipped. Any exception from waiting, including the task's own fault or
        /// cancellation, is discarded.
        /// </summary>
        public static void SafelyWait(this Task task)
        {
            try
            {
                task?.Wait();
            }
            catch (Exception)
            {
                //NOM NOM NOM NOM
            }
        }
        public static T WaitForResult<T>(this Lazy<Task<T>> task)
        {
            task.Value.Wait();
            return task.Value.Result;
        }

        public static Task<T> StartNew<T>(Func<T> func)
        {
            return Task.Factory.StartNew(func);
        }

        public static Task StartNew(Action func)
        {
            return Task.Factory.StartNew(func);
        }

        public static Task LastTask
        {
            get { return _lastTask; }
            set { _lastTask = value; }
        }

        /// <summary>
        /// Runs func on its own thread when longRunning is true, otherwise on the pool. Any
        /// exception goes to HandleExceptionShouldThrow. If that returns true, the rethrow faults
        /// the task; otherwise the task completes with default(T).
        /// </summary>
        public static Task<T> StartNewLongRunning<T>(Func<T> func, bool catchExceptions = true, bool swallowException = false
            ,bool longRunning = true, StartTaskParameters param = default)
        {
            Task<T> returnValue;
            returnValue = Task.Factory.StartNew(() =>
            {
                try
                {
                    return func();
                }
                catch (Exception ex)
                {
                    if (HandleExceptionShouldThrow(ex, catchExceptions, swallowException))
                    {
                        throw;
                    }

                    return default(T);
                }

            }, longRunning ? TaskCreationOptions.LongRunning : TaskCreationOptions.None);

            // Set after the task has started, so the task may already be running or finished when
            // it becomes LastTask.
            LastTask = returnValue;
            return returnValue;
        }

        /// <summary>
        /// Records LastTask and handles failures under the same rules as the generic overload, with
        /// no result to default.
        /// </summary>
        public static Task StartNewLongRunning(Action func, bool catchExceptions = true, bool swallowException = false
            , bool longRunning = true, StartTaskParameters param = default)
        {
            var returnValue = Task.Factory.StartNew(() =>
            {
                try
                {
                    func();

                }
                catch (Exception ex)
                {
                    if (HandleExceptionShouldThrow(ex, catchExceptions, swallowException))
                        throw;
                }

            }, longRunning ? TaskCreationOptions.LongRunning : TaskCreationOptions.None);
            LastTask = returnValue;
            return returnValue;
        }

        /// <summary>
        /// General purpose method for all task creation.
        /// </summary>
        public static Task<T> StartNewFromCreateModel<T>(Func<T> func, StartTaskParameters param = default)
        {
            // Always catches and shows exceptions and always runs long-running, passing a copy of
            // param with DoNotWaitForTaskInTests set.
            return StartNewLongRunning(func, true, false, true, param.DoNotWaitForTasksInTests());
        }

        /// <summary>
        /// Task doesn't need to be awaited for any reason. This method makes it more readable 
        /// that the task is being ignored on purpose.
        /// </summary>
        public static void AndDoNothing(this Task t)
        {
        }

        /// <summary>
        /// Always logs first. If Bootstrapper says to ignore the exception, returns false. If
        /// catchExceptions is true, shows a readable notification and returns false. If both flags
        /// are false, returns true so the caller rethrows. With catchExceptions false and
        /// swallowException true, returns false without notifying. Example: catchExceptions=false
        /// and swallowException=false on a non-ignored exception gives true.
        /// </summary>
        public static bool HandleExceptionShouldThrow(Exception ex, bool catchExceptions = true, bool swallowException = false)
        {
            Logger.Log.Error("Error running task {0}", ex);

            if (Bootstrapper.ShouldExceptionBeIgnoredAndNotShownToTheUser(ex))
            {
                return false;
            }

            if (catchExceptions)
            {
                var message = Bootstrapper.TranslateExceptionToReadableMessage(ex);
                MessageHelper.ShowNotification(Resource.Error, message);
            }
            else if (!swallowException)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The continuation runs under default scheduling, without ExecuteSynchronously. If
        /// HandleExceptionShouldThrow returns true, the returned task faults; otherwise its result
        /// is default(TResult).
        /// </summary>
        public static Task<TResult> ContinueWithAndHandleExceptions<T, TResult>(this Task<T> task,
                Func<Task<T>, TResult> continuation, bool catchExceptions = true, bool swallowException = false)
        {
            return task.ContinueWith(x =>
            {
                try
                {
                    return continuation(x);
                }
                catch (Exception ex)
                {
                    if (HandleExceptionShouldThrow(ex, catchExceptions, swallowException))
                    {
                        throw;
                    }
                    return default(TResult);
                }
            });
        }

        public static Task ContinueWithAndHandleExceptions<T>(this Task<T> task, Action<Task<T>> continuation,
                bool catchExceptions = true, bool swallowException = false)
        {
            return task.ContinueWith(x =>
            {
                try
                {
                    continuation(x);
                }
                catch (Exception ex)
                {
                    if (HandleExceptionShouldThrow(ex, catchExceptions, swallowException))
                    {
                        throw;
                    }
                }
            });
        }

        public static Task WhenAny(System.Collections.Generic.IEnumerable<Task> tasks)
        {
            return Task.WhenAny(tasks);
        }

        public static Task WhenAll(System.Collections.Generic.IEnumerable<Task> tasks)
        {
            return Task.WhenAll(tasks);
        }
        /// <summary>
        /// Because this is a struct, DoNotWaitForTasksInTests sets the flag on the instance it is
        /// called on and returns a copy of that instance.
        /// </summary>
        public struct StartTaskParameters
        {
            public bool DoNotWaitForTaskInTests { get; set; }

            public StartTaskParameters DoNotWaitForTasksInTests()
            {
                DoNotWaitForTaskInTests = true;
                return this;
            }
        }

        public static Task ComplexTask(this IModelWithDalViewModel mobileViewModel, Func<bool> terminateFunction = null)
        {
            return mobileViewModel.ComplexTask(ComplexTaskParams.DefaultMaxWait, terminateFunction);
        }

        /// <summary>
        /// timeout becomes maxWait in seconds. Each function is evaluated again on every poll, so
        /// tasks assigned to the view model later are picked up. While DalViewModel.IsBusy is true,
        /// a new Task.Delay(100) is returned each time, so a busy flag counts as unfinished work. A
        /// null view model polls with no task functions.
        /// </summary>
        public static Task ComplexTask(this IModelWithDalViewModel mobileViewModel, int timeout, Func<bool> terminateFunction = null)
        {
            if (mobileViewModel == null)
                return ComplexTask(terminateFunction);

            return ComplexTask(terminateFunction, timeout,
                    () => mobileViewModel.NonUiLoadingTask,
                    () => mobileViewModel.LoadingTask,
                    () => mobileViewModel.DalViewModel == null ? null :
                        (mobileViewModel.DalViewModel.IsBusy ? Task.Delay(100) : null),
                    () => mobileViewModel.DalViewModel?.ExecuteAsyncTask);
        }

        public class ComplexTaskParams
        {
            public const int DefaultMaxWait = 60;
            public int MaxWait { get; set; } = DefaultMaxWait;
            public Func<Task>[] LoadingTaskFunctions { get; set; }
        }

        /// <summary>
        /// Wait until the task is nearly finished executing. Exact finished task count seems to cause failures.
        /// </summary>
        public static Task ComplexTask(Func<bool> terminateFunction, params Func<Task>[] loadingTaskFunctions)
        {
            return ComplexTask(terminateFunction, new ComplexTaskParams { LoadingTaskFunctions = loadingTaskFunctions });
        }

        public static Task ComplexTask(Func<bool> terminateFunction, int maxWait = ComplexTaskParams.DefaultMaxWait, params Func<Task>[] loadingTaskFunctions)
        {
            return ComplexTask(terminateFunction, new ComplexTaskParams { MaxWait = maxWait, LoadingTaskFunctions = loadingTaskFunctions });
        }

        /// <summary>
        /// Polls until one pass finds every produced task completed, or terminateFunction returns
        /// true. A TimeoutException is thrown once MaxWait seconds have passed since the start.
        /// </summary>
        public static async Task ComplexTask(Func<bool> terminateFunction, ComplexTaskParams complexTaskParams)
        {
            var maxWait = complexTaskParams.MaxWait;
            var loadingTaskFunctions = complexTaskParams.LoadingTaskFunctions;
            var startTime = DateTime.Now;
            var atLeastOneLoadingNotFinished = true;
            while (atLeastOneLoadingNotFinished)
            {
                atLeastOneLoadingNotFinished = false;
                // Null functions and null results are dropped. The wait returns when any task
                // finishes or after 500 ms, whichever comes first, so each pass waits at most
                // about half a second.
                var tasks = loadingTaskFunctions.
                    Where(x => x != null).Select(x => x()).Where(x => x != null).ToList();
                await Task.WhenAny(tasks.Concat(
                    new[] { Task.Delay(500) }));
                // With no tasks and a terminate predicate, the loop keeps going until the
                // predicate or the timeout ends it. With no predicate, it ends after one pass
                // unless re-evaluation yields an unfinished task.
                if (tasks.Count == 0 && terminateFunction != null)
                {
                    //This is no good because it could terminate prematurely
                    atLeastOneLoadingNotFinished = true;
                }


                // The functions are evaluated again because the tasks they return may have changed
                // during the wait; any incomplete task forces another pass.
                tasks = loadingTaskFunctions.
                    Where(x => x != null).Select(x => x()).Where(x => x != null).ToList();
                foreach (var task in tasks)
                {
                    if (!task.IsCompleted)
                        atLeastOneLoadingNotFinished = true;
                }

                // The predicate is checked before the timeout, so a true result ends the loop
                // normally even after MaxWait has passed.
                if (terminateFunction != null && terminateFunction())
                {
                    break;
                }
                if (DateTime.Now > startTime.AddSeconds(maxWait))
                {
                    throw new TimeoutException("ComplexTask wait timed out");
                }
            }

            // A final 50 ms pause follows every normal exit, including a break caused by the
            // predicate.
            await Task.Delay(50);
        }
    }
}

using System.Diagnostics.CodeAnalysis;

namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Moves work onto the GUI thread or the application controller thread. Invoke waits for the
    /// method to finish, while BeginInvoke queues it and returns at once. Callers already on the
    /// target thread can use CheckAccess and call the method directly instead. Calling the blocking
    /// Invoke from the target thread onto itself, or while that thread waits on the caller, can
    /// deadlock.
    /// </summary>
    public interface IDispatcherContext
    {
        /// <summary>
        /// Takes the method and executes it on the main GUI thread with the specified
        /// arguments.
        /// </summary>
        /// <param name="method">The method to execute on the GUI thread.</param>
        /// <param name="arg">Any arguments to pass to the method. The first variable
        /// populated is the description of the exception thrown if one occurs.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This is not an event")]
        void Invoke(System.Action method, params object[] arg);

        /// <summary>
        /// Takes the method and executes it the specified thread
        /// (main or applicationControllerThread) with the specified arguments.
        /// </summary>
        /// <param name="invokeOnMainThread">True for the main gui thread; 
        /// false to execute on the ApplicationControllerThread.</param>
        /// <param name="method">The method to execute.</param>
        /// <param name="arg">Any arguments to pass to the method. The first variable
        /// populated is the description of the exception thrown if one occurs.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification="This is not an event")]
        void Invoke(bool invokeOnMainThread, System.Action method, params object[] arg);        
        
        /// <summary>
        /// Takes the method and executes it on the main GUI thread with the specified
        /// arguments.  This method does not block.
        /// </summary>
        /// <param name="method">The method to execute on the GUI thread.</param>
        /// <param name="arg">Any arguments to pass to the method. The first variable
        /// populated is the description of the exception thrown if one occurs.</param>
        void BeginInvoke(System.Action method, params object[] arg);        
        
        /// <summary>
        /// Takes the method and executes it the specified thread
        /// (main or applicationControllerThread) with the specified arguments.
        /// This method does not block.
        /// </summary>
        /// <param name="invokeOnMainThread">True for the main gui thread; 
        /// false to execute on the ApplicationControllerThread.</param>
        /// <param name="method">The method to execute.</param>
        /// <param name="arg">Any arguments to pass to the method. The first variable
        /// populated is the description of the exception thrown if one occurs.</param>
        void BeginInvoke(bool invokeOnMainThread, System.Action method, params object[] arg);
        
        /// <summary>
        /// Sets the DispatcherContext to not execute the next call instead
        /// it will call its original methode.
        /// </summary>
        void DoNotInvokeNextCall();
        
        /// <summary>
        /// This overload takes any delegate, so the number and types of the arguments are checked
        /// only at run time; a mismatch fails when the call runs, not at compile time.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate"), 
        SuppressMessage("Microsoft.Usage", "CA2210:AssembliesShouldHaveValidStrongNames", Justification="This matches our dispatcher context")]
        void Invoke(System.Delegate method, params object[] arg);
        
        /// <summary>
        /// The queued form of the delegate overload: it returns before the method runs, so
        /// exceptions surface on the target thread and not in the caller.
        /// </summary>
        void BeginInvoke(System.Delegate method, params object[] arg);
        
        /// <summary>
        /// Checks if it is safe to just do a method call rather then calling 
        /// through the Dispatcher thread.
        /// </summary>
        /// <returns>True if the calling thread is the same thread associated with the Dispatcher.</returns>
        bool CheckAccess();
        
        /// <summary>
        /// Wait for all DI events to be handled.
        /// </summary>
        void DoEvents();
    }
}

using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Controllers;

namespace MiviNor.MobilePresenters.DalOverrides
{
    /// <summary>
    /// The dispatcher context of the mobile apps: a platform supplies how a method reaches the main thread;
    /// this class maps every overload onto that. A mobile app has no application controller thread, so work
    /// meant for it runs on the calling thread (Invoke) or the thread pool (BeginInvoke).
    /// </summary>
    public abstract class DispatcherContextBase : IDispatcherContext
    {
        private bool _doNotInvokeNextCall;

        protected abstract void DoInvoke(Action method);

        protected abstract void DoBeginInvoke(Action method);

        public abstract bool CheckAccess();

        public void Invoke(Action method, params object[] arg)
        {
            Invoke(true, method, arg);
        }

        public void Invoke(bool invokeOnMainThread, Action method, params object[] arg)
        {
            if (TakeDoNotInvoke() || !invokeOnMainThread)
                method();
            else
                DoInvoke(method);
        }

        public void BeginInvoke(Action method, params object[] arg)
        {
            BeginInvoke(true, method, arg);
        }

        public void BeginInvoke(bool invokeOnMainThread, Action method, params object[] arg)
        {
            if (TakeDoNotInvoke())
                method();
            else if (invokeOnMainThread)
                DoBeginInvoke(method);
            else
                Task.Run(method);
        }

        public void DoNotInvokeNextCall()
        {
            _doNotInvokeNextCall = true;
        }

        public void Invoke(Delegate method, params object[] arg)
        {
            Invoke(() => method.DynamicInvoke(arg));
        }

        public void BeginInvoke(Delegate method, params object[] arg)
        {
            BeginInvoke(() => method.DynamicInvoke(arg));
        }

        /// <summary>
        /// Waits until the main thread has run everything queued on it before this call.
        /// </summary>
        public void DoEvents()
        {
            DoInvoke(() => { });
        }

        private bool TakeDoNotInvoke()
        {
            var doNotInvoke = _doNotInvokeNextCall;
            _doNotInvokeNextCall = false;
            return doNotInvoke;
        }
    }
}

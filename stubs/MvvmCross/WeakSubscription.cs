// Stands in for MvvmCross (MvvmCross 6) weak subscriptions (MvvmCross.WeakSubscription): the source
// event is really subscribed, but the handler delegate is held weakly, as MvvmCross does, so callers
// keep their handler alive (e.g. in a field); once it is collected the subscription removes itself.
// Dispose unsubscribes.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Input;

namespace MvvmCross.WeakSubscription
{
    public class MvxWeakEventSubscription : IDisposable
    {
        static readonly MethodInfo OnEventMethod = typeof(MvxWeakEventSubscription).GetMethod(nameof(OnSourceEvent), BindingFlags.NonPublic | BindingFlags.Instance);

        readonly WeakReference _source;
        readonly EventInfo _event;
        readonly WeakReference<Delegate> _handler;
        Delegate _ourHandler;

        public MvxWeakEventSubscription(object source, string eventName, Delegate handler)
            : this(source, source.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new ArgumentException($"Event {eventName} not found on {source.GetType().FullName}"), handler)
        {
        }

        public MvxWeakEventSubscription(object source, EventInfo sourceEvent, Delegate handler)
        {
            _event = sourceEvent;
            _source = new WeakReference(source);
            _handler = new WeakReference<Delegate>(handler);
            // A delegate of the event's own type that forwards to OnSourceEvent (argument types are contravariant).
            _ourHandler = Delegate.CreateDelegate(_event.EventHandlerType, this, OnEventMethod);
            _event.AddEventHandler(source, _ourHandler);
        }

        void OnSourceEvent(object sender, EventArgs e)
        {
            if (!_handler.TryGetTarget(out var handler)) { Dispose(); return; }
            try { handler.DynamicInvoke(sender, e); }
            catch (TargetInvocationException ex) when (ex.InnerException != null) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        }

        public void Dispose()
        {
            var source = _source.Target;
            if (_ourHandler != null && source != null) _event.RemoveEventHandler(source, _ourHandler);
            _ourHandler = null;
        }
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxWeakEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler) =>
            new MvxWeakEventSubscription(source, typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged)), eventHandler);

        public static MvxWeakEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler) =>
            new MvxWeakEventSubscription(source, typeof(ICommand).GetEvent(nameof(ICommand.CanExecuteChanged)), eventHandler);

        /// <summary>Subscribes to the named event of the source.</summary>
        public static MvxWeakEventSubscription WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler) where TSource : class =>
            new MvxWeakEventSubscription(source, eventName, eventHandler);
    }
}

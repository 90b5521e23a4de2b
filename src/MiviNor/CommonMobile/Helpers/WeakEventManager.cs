using System;
using System.ComponentModel;
using System.Collections.Specialized;

namespace MiviNor.CommonMobile.Helpers
{
    /// <summary>
    /// Class containing extension methods for handling subscription to events using weak refs. This allows you to subscribe to events
    /// without creating strong references to the event source.
    /// </summary>
    public static class WeakEventManager
    {
        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber. </typeparam>
        /// <typeparam name="TDelegate"> The subscription delegate </typeparam>
        /// <typeparam name="TArgs"> The event arguments </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="converter"> A method to convert event delegate into TDelegate </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T, TDelegate, TArgs>(this T subscriber, Func<EventHandler<TArgs>, TDelegate> converter, Action<TDelegate> add, Action<TDelegate> remove, Action<T, TArgs> action)
            where T : class
            where TDelegate : class
        {
            // Only a weak reference to the subscriber is kept, so the event source's handler list
            // does not keep the subscriber alive.
            var subsWeakRef = new WeakReference(subscriber);
            // Declared before assignment so the lambda below can capture the variable and later
            // pass the very delegate that was added to remove.
            TDelegate handler = default(TDelegate);

            // The handler never touches the subscriber strongly; it resolves the weak reference on
            // every raise.
            handler = converter((sender, e) =>
                {
                    // Copying Target into a local keeps the subscriber alive for the duration of
                    // the action, so it cannot be collected mid-call.
                    T subs = subsWeakRef.Target as T;
                    if (subs != null)
                    {
                        action(subs, e);
                    }
                    else
                    {
                        // Detaching happens lazily: a collected subscriber stays subscribed until
                        // the event is next raised, and only then is removed.
                        remove(handler);
                        // After nulling, the returned unsubscribe action passes null to remove, so
                        // remove must tolerate a null delegate.
                        handler = null;
                    }
                });

            // The handler is added exactly once; calling the returned action more than once calls
            // remove again with the same delegate.
            add(handler);

            // Lets the caller detach explicitly; this captures the handler variable, so it sees
            // the null written after a lazy detach.
            return () => remove(handler);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <typeparam name="TDelegate"> The subscription delegate </typeparam>
        /// <typeparam name="TArgs"> The event arguments, note to pass a reference to the sender as the first member of the event args </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="converter"> A method to convert event delegate into TDelegate </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T, TDelegate, TArgs>(this T subscriber, Func<EventHandler<TArgs>, TDelegate> converter, Action<TDelegate> add, Action<TDelegate> remove, Action<T, object, TArgs> action)
            where T : class
            where TDelegate : class
        {
            // Same pattern as the overload above, but the action also receives the event sender.
            var subsWeakRef = new WeakReference(subscriber);
            TDelegate handler = default(TDelegate);

            // The sender is forwarded unchanged, so subscribers can tell apart several sources
            // sharing one action.
            handler = converter((sender, e) =>
                {
                    T subs = subsWeakRef.Target as T;
                    if (subs != null)
                    {
                        action(subs, sender, e);
                    }
                    else
                    {
                        // Same lazy removal as above: it only happens on a raise that finds the
                        // subscriber already collected.
                        remove(handler);
                        handler = null;
                    }
                });

            add(handler);

            return () => remove(handler);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to property changed events using weak refs.
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetPropertyChangedHandler<T>(this T subscriber, Action<PropertyChangedEventHandler> add, Action<PropertyChangedEventHandler> remove, Action<T, PropertyChangedEventArgs> action)
            where T : class
        {
            // The converter wraps the generic EventHandler in a PropertyChangedEventHandler,
            // because the two delegate types are not assignable to each other.
            return subscriber.SetAnyHandler<T, PropertyChangedEventHandler, PropertyChangedEventArgs>(h => (s, e) => h(s, e), add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to property changed events using weak refs.
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="source"> The instance implementing INotifyPropertyChange </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetPropertyChangedHandler<T>(this T subscriber, INotifyPropertyChanged source, PropertyChangedEventHandler action)
            where T : class
        {
            // The source is captured strongly by add and remove; only the subscriber is weak. When
            // the action is an instance method of the subscriber, only its method is kept and it is
            // invoked on the weakly held subscriber; otherwise only sender and args reach the action.
            var method = action.Method;
            var other = ReferenceEquals(action.Target, subscriber) ? null : action;
            return subscriber.SetAnyHandler<T, PropertyChangedEventHandler, PropertyChangedEventArgs>(h => (s, e) => h(s, e), h => source.PropertyChanged += h, h => source.PropertyChanged -= h, (T h, object s, PropertyChangedEventArgs e) => { if (other != null) other(s, e); else method.Invoke(h, new object[] { s, e }); });
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to property changed events using weak refs.
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetPropertyChangedHandler<T>(this T subscriber, Action<PropertyChangedEventHandler> add, Action<PropertyChangedEventHandler> remove, Action<T, object, PropertyChangedEventArgs> action)
            where T : class
        {
            return subscriber.SetAnyHandler<T, PropertyChangedEventHandler, PropertyChangedEventArgs>(h => (s, e) => h(s, e), add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to ListChangedEventHandler changed events using weak refs.
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetListChangedHandler<T>(this T subscriber, Action<ListChangedEventHandler> add, Action<ListChangedEventHandler> remove, Action<T, object, ListChangedEventArgs> action)
            where T : class
        {
            // Adapts a ListChangedEventHandler to the generic weak-handler pattern through a
            // forwarding lambda.
            return subscriber.SetAnyHandler<T, ListChangedEventHandler, ListChangedEventArgs>(h => (s, e) => h(s, e), add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to NotifyCollectionChangedEventHandler changed events using weak refs.
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetListChangedHandler<T>(this T subscriber, Action<NotifyCollectionChangedEventHandler> add, Action<NotifyCollectionChangedEventHandler> remove, Action<T, object, NotifyCollectionChangedEventArgs> action)
            where T : class
        {
            // Has the same name as the ListChanged overload and is picked by delegate type; it
            // serves collection-changed events.
            return subscriber.SetAnyHandler<T, NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(h => (s, e) => h(s, e), add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <typeparam name="TArgs"> The event arguments </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T, TArgs>(this T subscriber, Action<EventHandler<TArgs>> add, Action<EventHandler<TArgs>> remove, Action<T, TArgs> action)
            where T : class
        {
            // No conversion is needed here because the event's delegate type is already
            // EventHandler of TArgs.
            return subscriber.SetAnyHandler<T, EventHandler<TArgs>, TArgs>(h => h, add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <typeparam name="TArgs"> The event arguments </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T, TArgs>(this T subscriber, Action<EventHandler<TArgs>> add, Action<EventHandler<TArgs>> remove, Action<T, object, TArgs> action)
            where T : class
        {
            return subscriber.SetAnyHandler<T, EventHandler<TArgs>, TArgs>(h => h, add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T>(this T subscriber, Action<EventHandler> add, Action<EventHandler> remove, Action<T, EventArgs> action)
            where T : class
        {
            // Plain EventHandler is its own delegate type, so it is wrapped just like the
            // property-changed case.
            return subscriber.SetAnyHandler<T, EventHandler, EventArgs>(h => (s, e) => h(s, e), add, remove, action);
        }

        /// <summary>
        /// Handles subscribe/unsubscribe to an event using weak refs
        /// </summary>
        /// <typeparam name="T"> The subscriber </typeparam>
        /// <param name="subscriber"> The subscriber </param>
        /// <param name="add"> A method to subscribe to the event </param>
        /// <param name="remove"> A method to unsubscribe from the event </param>
        /// <param name="action"> When the event is raised, if the subscriber has been kept alive, calls this action, otherwise unsubscribes from the event </param>
        public static Action SetAnyHandler<T>(this T subscriber, Action<EventHandler> add, Action<EventHandler> remove, Action<T, object, EventArgs> action)
            where T : class
        {
            return subscriber.SetAnyHandler<T, EventHandler, EventArgs>(h => (sender, args) => h(sender, args), add, remove, action);
        }
    }
}

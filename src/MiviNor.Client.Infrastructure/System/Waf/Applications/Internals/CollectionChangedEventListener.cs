/*
 * Forwards collection-changed events delivered through the weak event pattern to a stored handler.
 * Source and handler are both held strongly by this listener. ReceiveWeakEvent casts the event
 * data to NotifyCollectionChangedEventArgs and calls the handler directly.
 */
using System.Collections.Specialized;
using System.Windows;


namespace System.Waf.Applications.Internals
{
    internal class CollectionChangedEventListener : IWeakEventListener
    {
        private readonly INotifyCollectionChanged source;
        private readonly NotifyCollectionChangedEventHandler handler;



        public INotifyCollectionChanged Source
        {
            get { return source; }
        }

        public NotifyCollectionChangedEventHandler Handler
        {
            get { return handler; }
        }


        public CollectionChangedEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            // Both arguments are required; null throws at construction rather than at event time.
            if (source == null) throw new ArgumentNullException("source");
            if (handler == null) throw new ArgumentNullException("handler");

            this.source = source;
            this.handler = handler;
        }





        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The cast throws if other event data arrives; returning true reports the event as
            // handled.
            handler(sender, (NotifyCollectionChangedEventArgs)e);
            return true;
        }
    }
}

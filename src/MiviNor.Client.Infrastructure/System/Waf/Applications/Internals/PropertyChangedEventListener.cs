/*
 * Forwards property-changed events delivered through the weak event pattern to a stored handler.
 * Source and handler are both held strongly by this listener. ReceiveWeakEvent casts the event
 * data to PropertyChangedEventArgs and calls the handler.
 */
using System.ComponentModel;
using System.Windows;


namespace System.Waf.Applications.Internals
{
    internal class PropertyChangedEventListener : IWeakEventListener
    {
        private readonly INotifyPropertyChanged source;
        private readonly PropertyChangedEventHandler handler;



        public INotifyPropertyChanged Source
        {
            get { return source; }
        }

        public PropertyChangedEventHandler Handler
        {
            get { return handler; }
        }


        public PropertyChangedEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            // A null source or handler throws here, so both are non-null afterwards.
            if (source == null) throw new ArgumentNullException("source");
            if (handler == null) throw new ArgumentNullException("handler");

            this.source = source;
            this.handler = handler;
        }






        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The cast throws if other event data arrives; returning true reports the event as
            // handled.
            handler(sender, (PropertyChangedEventArgs)e);
            return true;
        }
    }
}

// Stands in for the TinyMessenger event hub (TinyMessenger namespace), which no package registry
// serves: messages carry a sender (and content), subscribers get every published message of their type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TinyMessenger
{
    public interface ITinyMessage
    {
        object Sender { get; }
    }

    public abstract class TinyMessageBase : ITinyMessage
    {
        private readonly WeakReference _sender;

        protected TinyMessageBase(object sender)
        {
            _sender = new WeakReference(sender ?? throw new ArgumentNullException(nameof(sender)));
        }

        public object Sender => _sender.Target;
    }

    public class GenericTinyMessage<TContent> : TinyMessageBase
    {
        public TContent Content { get; protected set; }

        public GenericTinyMessage(object sender, TContent content) : base(sender)
        {
            Content = content;
        }
    }

    public sealed class TinyMessageSubscriptionToken
    {
        internal TinyMessageSubscriptionToken(Type messageType)
        {
            MessageType = messageType;
        }

        internal Type MessageType { get; }
    }

    public interface ITinyMessengerHub
    {
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;
        void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken);
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;
        void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
        void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
    }

    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        private readonly object _lock = new object();
        private readonly List<(TinyMessageSubscriptionToken Token, Action<ITinyMessage> Deliver)> _subscriptions = new List<(TinyMessageSubscriptionToken, Action<ITinyMessage>)>();

        /// <summary>
        /// A null delivery action is accepted here and fails only when a message is delivered;
        /// TinyMessenger throws ArgumentNullException when subscribing.
        /// </summary>
        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        {
            var token = new TinyMessageSubscriptionToken(typeof(TMessage));
            lock (_lock)
                _subscriptions.Add((token, m => deliveryAction((TMessage)m)));
            return token;
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            Unsubscribe(subscriptionToken);
        }

        public void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken)
        {
            lock (_lock)
                _subscriptions.RemoveAll(s => s.Token == subscriptionToken);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            List<Action<ITinyMessage>> targets;
            lock (_lock)
                targets = _subscriptions.Where(s => s.Token.MessageType.IsInstanceOfType(message)).Select(s => s.Deliver).ToList();
            // A subscriber that throws ends the loop and the exception reaches the publisher;
            // TinyMessenger catches and ignores delivery errors and goes on to the other
            // subscribers.
            foreach (var deliver in targets)
                deliver(message);
        }

        public void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            Task.Run(() => Publish(message));
        }
    }
}

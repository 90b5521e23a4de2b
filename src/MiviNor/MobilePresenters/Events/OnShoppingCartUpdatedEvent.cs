using TinyMessenger;

namespace MiviNor.MobilePresenters.Events
{
    /// <summary>
    /// Tells listeners (the task panel) that the shopping cart content may have changed.
    /// </summary>
    public class OnShoppingCartUpdatedEvent : TinyMessageBase
    {
        public OnShoppingCartUpdatedEvent(object sender)
            : base(sender)
        {
        }
    }
}

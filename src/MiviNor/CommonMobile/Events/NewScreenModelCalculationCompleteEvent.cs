/*
 * A TinyMessenger message whose content is an IModel, handed with the sender to
 * GenericTinyMessage.
 */
using TinyMessenger;
using MiviNor.CommonMobile.Interfaces;


namespace MiviNor.CommonMobile.Events
{
    public class NewScreenModelCalculationCompleteEvent : GenericTinyMessage<IModel>
    {
        public NewScreenModelCalculationCompleteEvent(object sender, IModel content)
            : base(sender, content)
        {
        }
    }
}

/*
 * A TinyMessenger message whose payload class has no members, so subscribers receive only the
 * notification and its sender.
 */
using TinyMessenger;
using MiviNor.CommonMobile.Interfaces;


namespace MiviNor.CommonMobile.Events
{
    public class DalScreenChangedEventArgs
    {
    }

    public class DalScreenChangedEvent : GenericTinyMessage<DalScreenChangedEventArgs>
    {
        public DalScreenChangedEvent(object sender, DalScreenChangedEventArgs args)
            : base(sender, args)
        {
        }
    }
}

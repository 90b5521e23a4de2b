/*
 * A TinyMessenger message whose content is a NavigationBarModel, handed with the sender to
 * GenericTinyMessage.
 */
using TinyMessenger;
using MiviNor.CommonMobile.Models;

namespace MiviNor.CommonMobile.Events
{
    public class UpdateNavigationBarEvent : GenericTinyMessage<NavigationBarModel>
    {
        public UpdateNavigationBarEvent(object sender, NavigationBarModel content)
            : base(sender, content)
        {
        }
    }
}

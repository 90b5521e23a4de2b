/*
 * A TinyMessenger message whose content is a Task<IModel>, not a model, so subscribers await the
 * result.
 */
using TinyMessenger;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;


namespace MiviNor.CommonMobile.Events
{
    public class NewScreenPushedEvent : GenericTinyMessage<Task<IModel>>
    {
        public NewScreenPushedEvent(object sender, Task<IModel> content)
            : base(sender, content)
        {
        }
    }
}

/*
 * A view contract with Enter, which takes an untyped object, and Leave, which takes nothing.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IViewEnterOrLeave
    {
        void Enter(object obj);
        void Leave();
    }
}

/*
 * Declares a single parameterless Update method with no return value.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IUpdate
    {
        void Update();
    }
}

/*
 * Enabled state that is read through IsEnabled and changed only through Enable(bool).
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    public interface IEnableable
    {
        void Enable(bool enabled);
        bool IsEnabled { get; }
    }
}

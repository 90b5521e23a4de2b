/*
 * Exposes a single read-only CanShow flag for callers to check.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IVisible
    {
        bool CanShow { get; }
    }
}

/*
 * Exposes read-only flags about returning to the current job, closing it and using filters.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IUiState
    {
        bool CanReturnToJob { get; }
        bool CanCloseCurrentJob { get; }
        bool CanUseFilters { get; }
    }
}
